/*
 * Runs the pouring step. Start tints four stacked copies of the chosen shape sprite, the machine
 * liquid and the particles with the selected flavor color. Update then raises the fill while the
 * machine button is held. The first press waits 1.5 s before filling starts, and later presses
 * fill at once. At a full fill the button is disabled, shine particles play and the next button
 * appears, which leads to the freeze scene.
 */
using UnityEngine;

public class PourLiquidPanel : BasePanel {

	public UITexture candyShapeTexture;
	public UITexture candyFillingTexture;
	public UITexture candyHighlightTexture;
	public UITexture candyMutiplyTexture;
	public UITexture candyStickTexture;
	public UITexture machineLiquid;
	public ParticleSystem mixtureParticles;
	public UIButton machineButton;
	public GameObject visualClue;
	public GameObject nextButton;

	/// <summary>
	/// True while the fill should grow each frame; set by a press and cleared by release or
	/// completion.
	/// </summary>
	bool machineButtonPressed;
	/// <summary>
	/// Becomes true after the first release or after the delayed enable, so later presses skip the
	/// 1.5 s delay.
	/// </summary>
	bool machineButtonPressingEnabled;

	void Start(){
		GoogleAnalytics.LogScreenView ("Liquid Pouring Screen");

		// Particles stay off until the machine button is pressed.
		mixtureParticles.enableEmission = false;
		candyShapeTexture.mainTexture = Resources.Load<Texture>("CandyShapes/"+Singleton<GameManager>.Instance.shapeSelectionIndex);
		candyShapeTexture.MakePixelPerfect();
		candyFillingTexture.mainTexture = Resources.Load<Texture>("CandyShapes/"+Singleton<GameManager>.Instance.shapeSelectionIndex);
		candyFillingTexture.MakePixelPerfect();
		candyHighlightTexture.mainTexture = Resources.Load<Texture>("CandyShapes/"+Singleton<GameManager>.Instance.shapeSelectionIndex);
		candyHighlightTexture.MakePixelPerfect();
		candyMutiplyTexture.mainTexture = Resources.Load<Texture>("CandyShapes/"+Singleton<GameManager>.Instance.shapeSelectionIndex);
		candyMutiplyTexture.MakePixelPerfect();

		candyStickTexture.mainTexture = Resources.Load<Texture>("CandySticks/"+Singleton<GameManager>.Instance.stickSelectionIndex);
		candyStickTexture.MakePixelPerfect();
		candyShapeTexture.color = Singleton<GameManager>.Instance.flavorColors[Singleton<GameManager>.Instance.flavourSelectionIndex];
		candyFillingTexture.color = Singleton<GameManager>.Instance.flavorColors[Singleton<GameManager>.Instance.flavourSelectionIndex];
		// The filling, multiply and highlight layers are partly transparent so the layers below
		// show through the same flavor color.
		candyFillingTexture.alpha = 0.8f;
		candyMutiplyTexture.color = Singleton<GameManager>.Instance.flavorColors[Singleton<GameManager>.Instance.flavourSelectionIndex];
		candyMutiplyTexture.alpha = 0.75f;
		candyHighlightTexture.color = Singleton<GameManager>.Instance.flavorColors[Singleton<GameManager>.Instance.flavourSelectionIndex];
		candyHighlightTexture.alpha = 0.8f;
		machineLiquid.color = Singleton<GameManager>.Instance.flavorColors[Singleton<GameManager>.Instance.flavourSelectionIndex];
		mixtureParticles.startColor = Singleton<GameManager>.Instance.flavorColors[Singleton<GameManager>.Instance.flavourSelectionIndex];
		// startColor is a struct copy, so its alpha is changed on a local and then assigned back.
		Color emissionColor = mixtureParticles.startColor;
		emissionColor.a = 0.5f;
		mixtureParticles.startColor = emissionColor;
	}

	void Update(){
		if(machineButtonPressed){
			// Each frame adds 0.0025 to the fill and removes half that from the machine liquid;
			// going from 0 to 1 takes 400 frames, which drains the liquid by 0.5.
			if(candyFillingTexture.fillAmount < 1){
				candyFillingTexture.fillAmount += 0.0025f;
				candyHighlightTexture.fillAmount += 0.0025f;
				candyMutiplyTexture.fillAmount += 0.0025f;
				machineLiquid.fillAmount -= 0.00125f;
			}
			else{
				machineButtonPressed = false;
				mixtureParticles.enableEmission = false;
				machineButton.isEnabled = false;
				Singleton<SoundManager>.Instance.StopInGameLoop();
				EmitShineParticles.Instance.EmitTheParticles ();
				nextButton.SetActive(true);
			}
		}
	}

	public void OnMachineButtonPressed(){
		Singleton<SoundManager>.Instance.PlayIceLollyFillingSound();
		visualClue.SetActive (false);
		mixtureParticles.enableEmission = true;
		// On the first press filling waits 1.5 s; if the button is released earlier, the release
		// sets machineButtonPressingEnabled and the delayed call then does nothing.
		if(machineButtonPressingEnabled)
			machineButtonPressed = true;
		else
			Invoke("EnableMachineButtonPressing",1.5f);
	}

	public void OnMachineButtonReleased(){
		// Enabling here means every press after the first release starts filling at once.
		machineButtonPressingEnabled = true;
		Singleton<SoundManager>.Instance.StopInGameLoop();
		mixtureParticles.enableEmission = false;
		machineButtonPressed = false;
	}

	void EnableMachineButtonPressing(){
		// The guard stops the delayed call from restarting the fill after the player has already
		// released the button.
		if(!machineButtonPressingEnabled)
		{
			machineButtonPressed = true;
			machineButtonPressingEnabled = true;
		}
	}

	public void PushNextPanel(){
		Singleton<SoundManager>.Instance.StopInGameLoop();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.FreezeScene);
	}
}
