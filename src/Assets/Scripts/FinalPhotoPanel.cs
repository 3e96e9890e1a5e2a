/*
 * Builds the closing screen of a play session from the selections stored on the GameManager
 * singleton. Start sets the background, stick and candy, points the EatingPaint component at the
 * stored cake image, and then schedules three timed steps. After 0.5 s the button panel appears.
 * After 1.2 s a coroutine copies the rendered panel into a texture, and after 1.3 s callEating
 * puts that copy on the paint surface and hides the live candy. The button handlers play a click
 * sound, then navigate, share, or open the unlock pop-up for the first locked item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using unitycoder_EatingPaint;

public class FinalPhotoPanel : BasePanel {

	public GameObject candyParent;
	public EatingPaint mpaint;
	public GameObject buttonsPanel;

	/// <summary>
	/// Holds the captured texture now shown on the paint surface, so callEating can destroy it
	/// before assigning a newer capture.
	/// </summary>
	[HideInInspector]
	Texture2D onScreenCakeImage;

	public UITexture background;
	public UITexture candyStickText;

	public GameObject lockCharacter;
	public GameObject unlockCharacter;
	public Texture[] lockCharactersTex;

	/// <summary>
	/// Written by captureScreen and read by callEating, which hands it over to onScreenCakeImage.
	/// </summary>
	Texture2D tex;

	void Start(){

		Debug.Log ("count + " + GameNavigationController.Instance.navigationStack.Count);

		GoogleAnalytics.LogScreenView ("Final Screen");

		Singleton<SoundManager>.Instance.PlayFinalSound();

		if (Singleton<GameManager>.Instance.bgIndex != null) {
			background.mainTexture = Resources.Load<Texture>("Patterns/"+Singleton<GameManager>.Instance.bgIndex);
		}

		candyStickText.mainTexture = Resources.Load<Texture>("CandySticks/"+Singleton<GameManager>.Instance.stickSelectionIndex);
		candyStickText.MakePixelPerfect();

		// Adds the stored candy object under candyParent so it is visible when the screen is
		// captured; callEating hides candyParent afterwards.
		NGUITools.AddChild (candyParent, Singleton<GameManager>.Instance.candyImage);

		mpaint.GetComponent<Renderer>().material.mainTexture = Singleton<GameManager>.Instance.eatingCakeImage;

		// Initialization runs before the brush is read, the same order callEating repeats after
		// swapping the texture.
		mpaint.gameObject.GetComponent<EatingPaint> ().InitializeEverything ();
		mpaint.gameObject.GetComponent<EatingPaint> ().ReadCurrentCustomBrush ();

		float width = GetComponent<UIPanel>().width;
		float height = GetComponent<UIPanel>().height;

		// The x scale is 720 times width divided by height, so the surface keeps the panel's
		// aspect ratio; a 1280 by 720 panel gives a scale of 1280 by 720.
		mpaint.transform.localScale = new Vector3(720f / (height / width), 720f, 1f);
		mpaint.enabled = true;

		// The capture is scheduled 0.1 s before callEating, so tex holds the new frame when
		// callEating assigns it.
		Invoke ("TakeImage",1.2f);

		Invoke ("callEating",1.3f);

		Invoke ("OnButtonPanelEnable",0.5f);

		ShowAd();

		AdvertisementManager.Instance.firstSessionPlayed = true;

		// The locked character is shown if any of the keys "3" to "7" is still locked; the
		// unlocked one is shown only when all five are open.
		if(Singleton<GameManager>.Instance.fruitsDictionary["3"].isLocked || Singleton<GameManager>.Instance.fruitsDictionary["4"].isLocked  || Singleton<GameManager>.Instance.fruitsDictionary["5"].isLocked
			|| Singleton<GameManager>.Instance.fruitsDictionary["6"].isLocked || Singleton<GameManager>.Instance.fruitsDictionary["7"].isLocked){
			lockCharacter.SetActive (true);
			unlockCharacter.SetActive (false);
		}
		else{
			lockCharacter.SetActive (false);
			unlockCharacter.SetActive (true);
		}
	}

	void ShowAd (){
		AdvertisementManager.Instance.ShowAd (eAdsLoop.GAMEOVER);
	}

	void OnButtonPanelEnable(){
		buttonsPanel.SetActive (true);
	}

	IEnumerator captureScreen(){
		// Waiting for the end of the frame lets ReadPixels read the fully rendered frame rather
		// than a partly drawn one.
		yield return new WaitForEndOfFrame();
		float width = GetComponent<UIPanel>().width;
		float height = GetComponent<UIPanel>().height;
		// The panel size is rounded up to whole pixels; the format has no mipmaps.
		tex = new Texture2D (Mathf.CeilToInt (width), Mathf.CeilToInt (height), TextureFormat.ARGB32, false);
		// Reads from the screen's bottom-left corner into the texture at its origin, covering the
		// panel's size.
		tex.ReadPixels (new Rect (0, 0, Mathf.CeilToInt (width), Mathf.CeilToInt (height)), 0, 0);
		tex.Apply ();
	}

	void callEating(){

		// Releases the previous capture so repeated calls don't leave old textures in memory.
		if (onScreenCakeImage != null) {
			Destroy (onScreenCakeImage);
		}

		onScreenCakeImage = tex;

		mpaint.GetComponent<Renderer>().material.mainTexture = onScreenCakeImage;

		mpaint.gameObject.GetComponent<EatingPaint> ().InitializeEverything ();
		mpaint.gameObject.GetComponent<EatingPaint> ().ReadCurrentCustomBrush ();

		float width = GetComponent<UIPanel>().width;
		float height = GetComponent<UIPanel>().height;

		mpaint.transform.localScale = new Vector3 (720f / (height / width), 720f, 1f);
		mpaint.enabled = true;

		// With the capture now on the paint surface, the live candy is hidden so only the eaten
		// image remains.
		candyParent.SetActive (false);
			
	}

	void TakeImage(){
		StartCoroutine (captureScreen ());
	}

	void Update(){
	}
		
	public void OnReplayButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.SelectionScene);
	}

	/// <summary>
	/// Checks keys "3" to "7" in order and offers only the first locked one; key "3" uses
	/// lockCharactersTex[0] through key "7" with index 4. If none is locked, nothing happens.
	/// </summary>
	public void OnLockCharacterClicked(){
		if (Singleton<GameManager>.Instance.fruitsDictionary ["3"].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.fruitsDictionary ["3"];
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Grapes";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = lockCharactersTex [0];
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
		}

		else if (Singleton<GameManager>.Instance.fruitsDictionary ["4"].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.fruitsDictionary ["4"];
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Oranges";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = lockCharactersTex [1];
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
		}

		else if (Singleton<GameManager>.Instance.fruitsDictionary ["5"].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.fruitsDictionary ["5"];
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Peaches";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = lockCharactersTex [2];
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
		}

		else if (Singleton<GameManager>.Instance.fruitsDictionary ["6"].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.fruitsDictionary ["6"];
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Pear";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = lockCharactersTex [3];
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
		}

		else if (Singleton<GameManager>.Instance.fruitsDictionary ["7"].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.fruitsDictionary ["7"];
			Singleton<InAppPurchases>.Instance.itemToUnlockText = "Strawberry";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture = lockCharactersTex [4];
			GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
		}

	}

	public void OnHomeButtonClicked(){
		AdvertisementManager.Instance.HideBannerAd();
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
	}

	public void OnShareButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		NativeShare.Instance.ShareScreenshotWithText("Hey, Checkout this awesome game, its just amazing.");
	}

	public void OnMoreGamesButtonClicked(){
		Singleton<GameManager>.Instance.ShowMoreApps();
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
	}

}
