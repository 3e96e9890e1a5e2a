/*
 * Drives the main menu: each button plays the click sound and pushes a navigation state, and the
 * sound button toggles global volume. Start hides the banner ad and shows the sound icon that
 * matches the current volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPanel : BasePanel {

	/// <summary>
	/// Tracks the toggle's own state; it starts true and is not read from AudioListener.volume, so
	/// the first press always mutes.
	/// </summary>
	bool isPressed = true;

	public GameObject soundOn;
	public GameObject soundOff;

	void Start(){
		AdvertisementManager.Instance.HideBannerAd ();

		GoogleAnalytics.LogScreenView ("MainMenu");
		// Volume is global and outlives this panel, so the icons are set from it each time the
		// menu starts.
		if (AudioListener.volume == 0) {
			soundOff.SetActive (true);
			soundOn.SetActive (false);
		} else {
			soundOff.SetActive (false);
			soundOn.SetActive (true);
		}
	}

	void Update(){
		
	}
		
	public void OnPlayButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.SelectionScene);
	}

	public void OnPrivacyPolicyButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.PrivacyPolicy);
	}

	public void OnSoundButtonClickecd(){
		if(isPressed){
			AudioListener.volume = 0;
			// Playing the click after setting volume to 0 leaves it inaudible when muting.
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			soundOff.SetActive (true);
			soundOn.SetActive (false);
			isPressed = false;
		}
		else{
			AudioListener.volume = 1;
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			soundOn.SetActive (true);
			soundOff.SetActive (false);
			isPressed = true;
		}
	}

	public void OnMoreGamesButtonClicked(){
		Singleton<GameManager>.Instance.ShowMoreApps();
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
	}

	public void OnStoreButtonClicked(){
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.Store);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
	}

	public void OnDailyBonusButtonClicked(){
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.DailyBonusPopup);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
	}

	public void OnFeedBackClicked() {
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.RateUsPanel);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

	}
}
