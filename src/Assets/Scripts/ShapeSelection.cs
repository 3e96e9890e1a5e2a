/*
 * Shape selection grid, matching the fruit screen: unlocked shapes are shown with child 0 hidden.
 * Clicking an unlocked shape stores its index and goes to pouring. Clicking a locked one passes
 * the item and texture, with the fixed label Shape, to the watch-video popup.
 */
using UnityEngine;

public class ShapeSelection : BasePanel {

	public GameObject[] shapesInGrid;

	BaseItem itemsToUnlock;

	void Start () {

		GoogleAnalytics.LogScreenView ("Shape Selection Screen");
		InitializeShapesArray ();
	}


	void Update () {
		
	}

	public void OnShapeSelection(GameObject shapeName){

		itemsToUnlock = Singleton<GameManager>.Instance.shapesDictionary[shapeName.name];

		if(!Singleton<GameManager>.Instance.shapesDictionary[shapeName.name].isLocked){
			Singleton<GameManager>.Instance.shapeSelectionIndex = int.Parse(shapeName.name);
			Singleton<SoundManager>.Instance.PlayCharacterSelectionSound();
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.PourLiquidScene);
		}
		else{
			Singleton<InAppPurchases>.Instance.itemToUnlock = itemsToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Shape";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = shapeName.gameObject.GetComponent<UITexture>().mainTexture;
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
		}
	}

	public void InitializeShapesArray(){
		int index = 0;

		foreach (string key in Singleton<GameManager>.Instance.shapesDictionary.Keys) {
			if (!Singleton<GameManager>.Instance.shapesDictionary [key].isLocked) {
				shapesInGrid [index].transform.GetChild (0).gameObject.SetActive (false);
				// Unlike the fruit grid, the slot itself is activated here, so locked shapes are
				// left as the scene set them.
				shapesInGrid [index].SetActive (true);
			}
			index++;
		}
	}

	void UpdateUIChanges(){
		InitializeShapesArray();
	}
}
