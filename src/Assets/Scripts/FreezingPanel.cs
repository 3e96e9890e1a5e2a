/*
 * Shows the chosen lollipop in the freezer and runs the freezing sequence. Start dresses the candy
 * and stick from the GameManager selections. When the candy tween ends, the freezer closes and the
 * timer tween starts. When the freezing layer ends, the loop sound stops, shine is emitted and the
 * freezer shake halts before the move to decoration.
 */
using UnityEngine;

public class FreezingPanel : BasePanel {

	public GameObject openFreezer;
	public GameObject closedFreezer;
	public TweenPosition timerTween;
	public UITexture candyTexture;
	public UITexture stickTexture;
	public TweenRotation freezerAnimation;

	void Start(){

		GoogleAnalytics.LogScreenView ("Freezing Screen");

		// Textures are loaded from Resources by selection index, so each folder needs an asset
		// named after every index, such as CandyWhite/3.
		candyTexture.mainTexture = Resources.Load<Texture>("CandyWhite/"+Singleton<GameManager>.Instance.shapeSelectionIndex);
		stickTexture.mainTexture = Resources.Load<Texture>("CandySticks/"+Singleton<GameManager>.Instance.stickSelectionIndex);
		candyTexture.color = Singleton<GameManager> .Instance.flavorColors[Singleton<GameManager>.Instance.flavourSelectionIndex];
		candyTexture.alpha  = 0.95f;
	}

	public void OnCandyTweenFinished(){
		openFreezer.SetActive (false);
		closedFreezer.SetActive (true);

		Singleton<SoundManager>.Instance.PlayFreezerRunningSound ();
		Singleton<SoundManager>.Instance.PlayLollyFreezingSound ();
		timerTween.PlayForward ();
	}

	public void OnFreezingLayerTweenFinished(){
		Singleton<SoundManager>.Instance.StopInGameLoop();
		EmitShineParticles.Instance.EmitTheParticles ();
		freezerAnimation.enabled = false;
	}

	public void PushNextPanel(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.DecorationScene);
	}
}
