/*
 * Holds an item to unlock with a text and a texture.
 */
using UnityEngine;

public class InAppPurchases : MonoBehaviour {

	public BaseItem itemToUnlock;
	public string itemToUnlockText;
	public Texture itemToUnlockTexture;
}
