/*
 * Shows the privacy policy; OK plays the click and pops back.
 */
using UnityEngine;

public class PrivacyPolicyPanel : BasePanel {

	void Start(){
		
	}

	public void OnOkButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu();
	}

}
