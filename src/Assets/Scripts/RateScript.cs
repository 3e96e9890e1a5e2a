/*
 * Rating popup: a star click fills that many stars from the left and stores the count, and Not Now
 * closes the popup. Rate closes it, then sends two stars or fewer to an email draft and more to
 * the store page.
 */
using System.Collections.Generic;
using UnityEngine;

public class RateScript : BasePanel {

	public Texture emptyStar;
	public Texture fullStar;
	List<GameObject> stars;

	public GameObject starsRoot;
	private string rateUsURL = "market://details?id=" + Constants.GAME_BUNDLE_ID;
	int currentStars = 1;

	void Start () {
		stars = new List<GameObject>();

		// Stars are taken in child order under starsRoot, so the hierarchy order is the fill
		// order.
		foreach (Transform star in starsRoot.transform) {
			stars.Add(star.gameObject);
		}

		currentStars = 1;
	}

	void DisableAll() {
		foreach(GameObject star in stars) {
			star.GetComponent<UITexture>().mainTexture = emptyStar;
		}
	}

	void Enable(int count) {
		DisableAll();

		for(int i = 0; i < count; i++) {
			stars[i].GetComponent<UITexture>().mainTexture = fullStar;
		}
	}

	public void btnStarClicked(GameObject star) {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// The count comes from the star's object name, so stars must be named 1 to n; a name like
		// 3 fills stars[0..2].
		int count = int.Parse(star.gameObject.name);
		Enable(count);

		currentStars = count;
	}

	public void btnNotNow() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GoogleAnalytics.LogEvent("Feedback", "Not Now", "Button Clicked", 0);
		GameNavigationController.Instance.PopMenu();
	}

	public void btnRate() {
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu();

		if(currentStars <= 2) {
			GoogleAnalytics.LogEvent("Feedback", "Rate", "Email", 0);
			SendEmail();
		} else {
			GoogleAnalytics.LogEvent("Feedback", "Rate", "Store", 0);
			Application.OpenURL(rateUsURL);
		}
	}

	void SendEmail () {
		string email = "info@feedback.example";
		string subject = MyEscapeURL("Deficiencies in " + Constants.GAME_NAME);
		string body = MyEscapeURL("Hello! Following is what I think can improve the game " + Constants.GAME_NAME + "\n");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL (string url) {
		// EscapeURL turns spaces into +, which mail clients keep literally; swapping to %20 makes
		// 'Hello world' read correctly.
		return WWW.EscapeURL (url).Replace ("+", "%20");
	}
}
