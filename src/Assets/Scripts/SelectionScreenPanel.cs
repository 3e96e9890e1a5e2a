/*
 * Fruit selection grid: Start shows the banner, requests an ad and hides child 0 on each unlocked
 * fruit's slot. Clicking an unlocked fruit stores it as the flavour and goes to mixing. Clicking a
 * locked one hands its item, name and texture to InAppPurchases and opens the watch-video popup.
 */
using UnityEngine;

public class SelectionScreenPanel : BasePanel {

	public GameObject[] fruitsInGrid;

	BaseItem itemsToUnlock;

	public void Start(){

		AdvertisementManager.Instance.ShowBannerAd();

		GoogleAnalytics.LogScreenView ("Fruits Selection Screen");
		InitializeFruitsArray ();
		ShowAd ();
	}

	void ShowAd (){
		AdvertisementManager.Instance.ShowAd (eAdsLoop.MAINMENU);
	}


	public void OnFlavourClicked(GameObject fruitName){

		itemsToUnlock = Singleton<GameManager>.Instance.fruitsDictionary [fruitName.name];

		if (!Singleton<GameManager>.Instance.fruitsDictionary[fruitName.name].isLocked){
			// The GameObject's name is both the dictionary key and the flavour index, so fruits
			// must be named with their index.
			Singleton<GameManager>.Instance.flavourSelectionIndex = int.Parse (fruitName.name);
			Singleton<SoundManager>.Instance.PlayCharacterSelectionSound ();
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.MixtureScene);
		}
		else{
			Singleton<InAppPurchases>.Instance.itemToUnlock = itemsToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.fruitsDictionary[fruitName.name].itemName;
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = fruitName.gameObject.GetComponent<UITexture>().mainTexture;
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
		}
	}

	public void InitializeFruitsArray(){
		int index = 0;

		// Grid slots are paired with keys by enumeration position, so slot i belongs to the i-th
		// key enumerated.
		foreach (string key in Singleton<GameManager>.Instance.fruitsDictionary.Keys) {
			if (!Singleton<GameManager>.Instance.fruitsDictionary [key].isLocked) {
				fruitsInGrid [index].transform.GetChild (0).gameObject.SetActive (false);
			}
			index++;
		}
	}

	void UpdateUIChanges(){
		InitializeFruitsArray();
	}
}
