/*
 * Fills the fruit and shape catalogs once at Awake, each keyed by its index as a string, and holds
 * the selection indices, scene images and one flavour color per fruit name, in the same order; it
 * can also open a more-games link.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {

	public Dictionary<string, BaseItem> fruitsDictionary = new Dictionary<string, BaseItem>();
	public Dictionary<string, BaseItem> shapesDictionary = new Dictionary<string, BaseItem>();

	string[] fruitNames = { "Apple", "Banana", "Cherry", "Grapes", "Oranges", "Peaches", "Pear", "Strawberry" };
	public Color[] flavorColors = {
		new Color (0.55f, 0.8f, 0.2f),
		new Color (1f, 0.9f, 0.35f),
		new Color (0.75f, 0.05f, 0.2f),
		new Color (0.45f, 0.15f, 0.55f),
		new Color (1f, 0.55f, 0.1f),
		new Color (1f, 0.7f, 0.5f),
		new Color (0.8f, 0.9f, 0.4f),
		new Color (0.95f, 0.2f, 0.35f)
	};

	public int flavourSelectionIndex;
	public int shapeSelectionIndex;
	public int stickSelectionIndex;
	public string bgIndex;

	public GameObject candyImage;
	public Texture2D eatingCakeImage;

	void Awake(){
		for (int i = 0; i < fruitNames.Length; i++) {
			// Keys run "0" to "7"; i > 2 leaves indices 0–2 unlocked, so "3" (Grapes) is the first
			// locked fruit.
			fruitsDictionary.Add (i.ToString (), new BaseItem (fruitNames [i], i > 2));
		}
		// Six shapes, "Shape 0" to "Shape 5", locked from "3" on as the fruits are.
		for (int i = 0; i < 6; i++) {
			shapesDictionary.Add (i.ToString (), new BaseItem ("Shape " + i, i > 2));
		}
	}

	public void ShowMoreApps(){
		Application.OpenURL (Constants.MORE_GAMES_URL);
	}
}
