// Stand-ins for the plug-ins that reach services outside the game: unitycoder's EatingPaint, NativeShare (the share sheet),
// GoogleAnalytics and AdvertisementManager (ads). No service is reached: each logs what it was asked.
using UnityEngine;

namespace unitycoder_EatingPaint {
	public class EatingPaint : MonoBehaviour {
		public void InitializeEverything(){
			Debug.Log("EatingPaint.InitializeEverything with " + GetComponent<Renderer>().material.mainTexture?.name);
		}

		public void ReadCurrentCustomBrush(){
			Debug.Log("EatingPaint.ReadCurrentCustomBrush");
		}
	}
}

public class NativeShare {
	public static NativeShare Instance = new NativeShare();

	public void ShareScreenshotWithText(string text){
		Debug.Log("NativeShare.ShareScreenshotWithText " + text);
	}
}

public static class GoogleAnalytics {
	public static void LogScreenView(string screenName){
		Debug.Log("GoogleAnalytics.LogScreenView " + screenName);
	}

	public static void LogEvent(string category, string action, string label, long value){
		Debug.Log("GoogleAnalytics.LogEvent " + category + ", " + action + ", " + label);
	}
}

public enum eAdsLoop { MAINMENU, GAMEOVER }

public class AdvertisementManager {
	public static AdvertisementManager Instance = new AdvertisementManager();
	public bool firstSessionPlayed;

	public void ShowAd(eAdsLoop adsLoop){
		Debug.Log("AdvertisementManager.ShowAd " + adsLoop);
	}

	public void ShowBannerAd(){
		Debug.Log("AdvertisementManager.ShowBannerAd");
	}

	public void HideBannerAd(){
		Debug.Log("AdvertisementManager.HideBannerAd");
	}
}
