/*
 * Runs the drink-making steps in a fixed order: water, sugar, fruit, then blender. Each button
 * greys and disables its own grid item, plays its animation and uses timed Invoke calls to finish.
 * The final call re-enables the next item by setting it white and turning on its scale tween and
 * collider. The selected flavour index picks the fruit, plate texture and blend colour, and
 * FixedUpdate raises the water level while the jug pours. The blender's end reveals the next
 * button, which leads to stick selection.
 */
using UnityEngine;

public class MixturePanel : BasePanel {

	public GameObject[] fruitsInGrid;
	public GameObject[] gridItems;
	public GameObject jug;
	public GameObject waterParticals;
	public UI2DSprite waterInBlender;
	public TweenAlpha sugarInJug;
	public GameObject sugarSpoon;
	public GameObject sugarParticals;
	public TweenScale sugarOnSpoon;
	public GameObject plate;
	public Texture[] plateFruitsTexture;
	public GameObject fruitsInPlates;
	public GameObject blenderPanel;
	public GameObject blenderLid;
	public GameObject buttonGesture;
	public GameObject blenderButton;
	public GameObject redLight;
	public GameObject nextbutton;
	public Color[] shakeColor;


	/// <summary>
	/// Set only between OnWaterPartical and OnJugFinished; while true, FixedUpdate fills the
	/// blender.
	/// </summary>
	bool isWaterFilled;

	void Start(){
		GoogleAnalytics.LogScreenView ("Mixture Screen");

		Singleton<SoundManager>.Instance.StopInGameLoop();

		// flavourSelectionIndex indexes fruitsInGrid, plateFruitsTexture and shakeColor, so the
		// three arrays must share one order and cover every index.
		fruitsInGrid [Singleton<GameManager>.Instance.flavourSelectionIndex].SetActive (true);

		// Starting at 1 leaves gridItems[0], the jug, as the only grid item Start does not grey.
		for(int i = 1;i<gridItems.Length;i++){
			gridItems[i].GetComponent<UITexture>().color = Color.gray;
		}
		for(int i = 0;i<fruitsInGrid.Length;i++){
			fruitsInGrid[i].GetComponent<UITexture>().color = Color.gray;
		}
		fruitsInPlates.GetComponent<UITexture> ().mainTexture = plateFruitsTexture[Singleton<GameManager>.Instance.flavourSelectionIndex];

		fruitsInPlates.GetComponent<UITexture> ().MakePixelPerfect ();
		waterInBlender.GetComponent<TweenColor> ().to = shakeColor [Singleton<GameManager>.Instance.flavourSelectionIndex];
	}

	void FixedUpdate(){
		if (isWaterFilled) {
			// Grows per physics step, not per frame: with a 0.02 s fixed step that is 0.3 per
			// second.
			waterInBlender.fillAmount += 0.006f;
		}
	}

	public void OnJugButtonPressed(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		gridItems[0].GetComponent<UITexture>().color = Color.gray;
		gridItems[0].GetComponent<TweenScale> ().enabled = false;
		gridItems[0].GetComponent<BoxCollider> ().enabled = false;
		jug.SetActive (true);
		// Water starts 2 s in and the jug finishes at 7 s, so it pours for 5 s.
		Invoke ("OnWaterPartical", 2.0f);
		Invoke ("OnJugFinished",7.0f);
	}

	void OnWaterPartical(){
		waterParticals.SetActive (true);
		Singleton<SoundManager>.Instance.PlayWaterJugSound();
		isWaterFilled = true;
	}

	void OnJugFinished(){
		waterParticals.SetActive (false);
		Singleton<SoundManager>.Instance.StopInGameLoop();
		// Index 1 is the second TweenPosition and TweenRotation on the jug, the move back out; the
		// object needs at least two of each.
		jug.GetComponents<TweenPosition> ()[1].PlayForward ();
		jug.GetComponents<TweenRotation> ()[1].PlayForward ();
		isWaterFilled = false;
		gridItems[1].GetComponent<UITexture>().color = Color.white;
		gridItems[1].GetComponent<TweenScale> ().enabled = true;
		gridItems[1].GetComponent<BoxCollider> ().enabled = true;
	}

	public void OnSugarButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		gridItems[1].GetComponent<UITexture>().color = Color.gray;
		gridItems[1].GetComponent<TweenScale> ().enabled = false;
		gridItems[1].GetComponent<BoxCollider> ().enabled = false;
		sugarSpoon.SetActive (true);
		Invoke ("OnSugarDown",1.0f);
	}

	void OnSugarDown(){
		sugarInJug.gameObject.SetActive (true);
		sugarParticals.SetActive (true);
		Singleton<SoundManager>.Instance.PlaySugarPouringSound();
		sugarOnSpoon.PlayForward();
		Invoke ("OnSugarFinished",2.0f);
	}

	void OnSugarFinished(){
		sugarParticals.SetActive (false);
		Singleton<SoundManager>.Instance.StopInGameLoop();
		sugarSpoon.GetComponents<TweenPosition> ()[1].PlayForward ();
		gridItems[2].GetComponent<UITexture>().color = Color.white;
		gridItems[2].GetComponent<TweenScale> ().enabled = true;
		gridItems[2].GetComponent<BoxCollider> ().enabled = true;

		// Fruit icons are whitened together with the fruit button so they read as the next choice.
		for(int i = 0;i<fruitsInGrid.Length;i++){
			fruitsInGrid[i].GetComponent<UITexture>().color = Color.white;
		}
	}

	public void OnFruitsButtonPressed(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		for(int i = 0;i<fruitsInGrid.Length;i++){
			fruitsInGrid[i].GetComponent<UITexture>().color = Color.gray;
		}
		gridItems[2].GetComponent<UITexture>().color = Color.gray;
		gridItems[2].GetComponent<TweenScale> ().enabled = false;
		gridItems[2].GetComponent<BoxCollider> ().enabled = false;

		plate.gameObject.SetActive (true);
		Invoke ("OnFruitsInJug", 1.0f);
	}

	void OnFruitsInJug(){
		fruitsInPlates.GetComponent<TweenPosition> ().PlayForward ();
		Invoke ("OnFruitsFinished", 1.0f);
	}

	void OnFruitsFinished(){
		// Reparenting under the blender panel keeps the fruit with the blender once the plate
		// tweens away.
		fruitsInPlates.transform.parent = blenderPanel.transform;
		plate.GetComponents<TweenPosition> () [1].PlayForward ();
		blenderLid.GetComponents<TweenRotation> () [1].PlayForward ();
		Invoke ("OnBlenderLid", 1.0f);
	}

	void OnBlenderLid(){
		// The button becomes pressable 3 s after the fruit button: 1 s to OnFruitsInJug, 1 s to
		// OnFruitsFinished, 1 s to here.
		blenderButton.GetComponent<BoxCollider> ().enabled = true;
		buttonGesture.SetActive (true);
	}

	public void OnBlenderButtonPressed(){
		blenderButton.GetComponent<TweenRotation> ().PlayForward ();
		blenderButton.GetComponents<TweenRotation> () [1].PlayForward ();
		buttonGesture.SetActive (false);
		redLight.SetActive (true);
		// The sprite animation, the colour tween to the flavour's shake colour and the fading
		// fruit and sugar together show the blend.
		waterInBlender.gameObject.GetComponent<UI2DSpriteAnimation> ().enabled = true;
		fruitsInPlates.GetComponent<TweenAlpha> ().PlayForward ();
		sugarInJug.PlayForward ();
		waterInBlender.gameObject.GetComponent<TweenColor> ().PlayForward ();
		Singleton<SoundManager>.Instance.PlayBelnderSound();
		// Blending lasts 5 s before OnBlenderFinished.
		Invoke ("OnBlenderFinished", 5.0f);
	}

	void OnBlenderFinished(){
		Singleton<SoundManager>.Instance.StopInGameLoop();
		redLight.SetActive (false);
		waterInBlender.gameObject.GetComponent<UI2DSpriteAnimation> ().enabled = false;
		// Resets the sprite to the first animation frame so the blender shows a still image.
		waterInBlender.sprite2D = waterInBlender.gameObject.GetComponent<UI2DSpriteAnimation> ().frames [0];
		nextbutton.SetActive (true);
		EmitShineParticles.Instance.EmitTheParticles ();
	}

	public void OnNextButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.StickSelectionScene);
	}
}
