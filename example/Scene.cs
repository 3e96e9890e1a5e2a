// The scene that the Unity editor would hold, and the player's touches: `wait SECONDS` lets game time pass, any other line
// calls the handler of that name on the panel on top (with the object of the panel that follows it, for handlers that take one).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using unitycoder_EatingPaint;
using State = GameNavigationController.GameState;

/// <summary>
/// Load must run before Play, Top or Screen, since they reach the tree through
/// GameNavigationController.Instance, and Singleton creates an empty controller when none exists.
/// With no active child under that controller, Last in Top throws InvalidOperationException.
/// </summary>
public static class Scene {

	/// <summary>
	/// Builds every panel in code, then runs one frame and prints the first screen. Tests call it
	/// again to start over, so the first step is PlayerLoop.NewScene, before any object is made.
	/// </summary>
	public static void Load(){
		PlayerLoop.NewScene();
		GameObject root = new GameObject("UI Root");
		GameNavigationController navigation = root.AddComponent<GameNavigationController>();
		GameManager gameManager = root.AddComponent<GameManager>();
		root.AddComponent<ParticleSystem>();
		root.AddComponent<EmitShineParticles>();

		GameObject prefabs = new GameObject("Prefabs");
		// The panels are built under this inactive holder, so none is active in the hierarchy. Top
		// looks only at UI Root's children, never at this holder.
		prefabs.SetActive(false);
		// Makes one child per GameState name, in the order Enum.GetNames returns them. Panel below
		// indexes by (int)state, which finds the right child only while the GameState values run
		// 0, 1, 2 … without gaps.
		navigation.panels = Enum.GetNames<State>().Select(state => Child(prefabs, state)).ToArray();
		foreach (GameObject panel in navigation.panels) {
			panel.AddComponent<UIPanel>();
		}
		GameObject Panel(State state) => navigation.panels[(int)state];
		gameManager.candyImage = Picture(prefabs, "Candy", "Candy").gameObject;

		MainMenuPanel menu = Panel(State.MainMenu).AddComponent<MainMenuPanel>();
		menu.soundOn = Child(menu.gameObject, "SoundOn");
		menu.soundOff = Child(menu.gameObject, "SoundOff");

		// Eight pictures named 0 to 7, with textures Fruits/0 to Fruits/7, each holding an active
		// Lock child.
		Panel(State.SelectionScene).AddComponent<SelectionScreenPanel>().fruitsInGrid = Grid(Panel(State.SelectionScene), 8, "Fruits/");

		MixturePanel mixture = Panel(State.MixtureScene).AddComponent<MixturePanel>();
		GameObject mixturePanel = mixture.gameObject;
		// Fruit0 to Fruit7 start hidden, one for each fruit of the selection grid.
		mixture.fruitsInGrid = Enumerable.Range(0, 8).Select(i => Picture(mixturePanel, "Fruit" + i, "Fruits/" + i, false).gameObject).ToArray();
		// Only JugButton (i == 0) gets an enabled TweenScale and BoxCollider. SugarButton and
		// FruitsButton start with both disabled, so their touches are closed off until the earlier
		// steps enable them.
		mixture.gridItems = new[] { "JugButton", "SugarButton", "FruitsButton" }.Select((name, i) => With<BoxCollider>(With<TweenScale>(Picture(mixturePanel, name, "Grid/" + name).gameObject, 1, i == 0), 1, i == 0)).ToArray();
		// Adds two TweenPosition and two TweenRotation components to the hidden Jug, all enabled.
		mixture.jug = With<TweenRotation>(With<TweenPosition>(Child(mixturePanel, "Jug", false), 2), 2);
		mixture.waterParticals = Child(mixturePanel, "WaterParticles", false);
		mixture.waterInBlender = Add<UI2DSprite>(mixturePanel, "WaterInBlender");
		// The blender starts empty. UIWidget clamps every fill to 0..1.
		mixture.waterInBlender.fillAmount = 0f;
		With<TweenColor>(mixture.waterInBlender.gameObject, 1, false);
		// With returns the object, so GetComponent reaches the one animation just added and gives
		// it two frames.
		With<UI2DSpriteAnimation>(mixture.waterInBlender.gameObject, 1, false).GetComponent<UI2DSpriteAnimation>().frames = new[] { Resources.Load<Sprite>("Blender/0"), Resources.Load<Sprite>("Blender/1") };
		mixture.sugarInJug = Add<TweenAlpha>(mixturePanel, "SugarInJug", false);
		mixture.sugarSpoon = With<TweenPosition>(Child(mixturePanel, "SugarSpoon", false), 2);
		mixture.sugarParticals = Child(mixturePanel, "SugarParticles", false);
		mixture.sugarOnSpoon = Add<TweenScale>(mixture.sugarSpoon, "SugarOnSpoon");
		mixture.plate = With<TweenPosition>(Child(mixturePanel, "Plate", false), 2);
		mixture.plateFruitsTexture = Enumerable.Range(0, 8).Select(i => Resources.Load<Texture>("PlateFruits/" + i)).ToArray();
		mixture.fruitsInPlates = With<TweenAlpha>(With<TweenPosition>(Add<UITexture>(mixture.plate, "FruitsInPlate").gameObject));
		mixture.blenderPanel = Child(mixturePanel, "Blender");
		mixture.blenderLid = With<TweenRotation>(Child(mixture.blenderPanel, "BlenderLid"), 2);
		mixture.buttonGesture = Child(mixturePanel, "ButtonGesture", false);
		// Two enabled rotations, but the collider starts disabled, so the button can't be used
		// until the mixture steps enable it.
		mixture.blenderButton = With<BoxCollider>(With<TweenRotation>(Child(mixturePanel, "BlenderButton"), 2), 1, false);
		mixture.redLight = Child(mixturePanel, "RedLight", false);
		mixture.nextbutton = Child(mixturePanel, "NextButton", false);
		// The mixture panel takes its shake colours from GameManager.flavorColors, the same source
		// the tests compare against.
		mixture.shakeColor = gameManager.flavorColors;

		Panel(State.StickSelectionScene).AddComponent<ShapeSelection>().shapesInGrid = Grid(Panel(State.StickSelectionScene), 6, "CandyShapes/");

		PourLiquidPanel pour = Panel(State.PourLiquidScene).AddComponent<PourLiquidPanel>();
		pour.candyShapeTexture = Add<UITexture>(pour.gameObject, "CandyShape");
		pour.candyFillingTexture = Add<UITexture>(pour.gameObject, "CandyFilling");
		pour.candyHighlightTexture = Add<UITexture>(pour.gameObject, "CandyHighlight");
		pour.candyMutiplyTexture = Add<UITexture>(pour.gameObject, "CandyMultiply");
		// The chained assignment empties the filling, highlight and multiply layers. CandyShape
		// and CandyStick keep the default fill of 1.
		pour.candyFillingTexture.fillAmount = pour.candyHighlightTexture.fillAmount = pour.candyMutiplyTexture.fillAmount = 0f;
		pour.candyStickTexture = Add<UITexture>(pour.gameObject, "CandyStick");
		pour.machineLiquid = Add<UITexture>(pour.gameObject, "MachineLiquid");
		pour.mixtureParticles = Add<ParticleSystem>(pour.gameObject, "MixtureParticles");
		pour.machineButton = Add<UIButton>(pour.gameObject, "MachineButton");
		pour.visualClue = Child(pour.gameObject, "VisualClue");
		pour.nextButton = Child(pour.gameObject, "NextButton", false);

		FreezingPanel freezing = Panel(State.FreezeScene).AddComponent<FreezingPanel>();
		freezing.openFreezer = Child(freezing.gameObject, "OpenFreezer");
		freezing.closedFreezer = Child(freezing.gameObject, "ClosedFreezer", false);
		freezing.freezerAnimation = Add<TweenRotation>(freezing.gameObject, "FreezerAnimation");
		freezing.timerTween = Add<TweenPosition>(freezing.gameObject, "Timer");
		// The timer tween starts disabled. The tests expect it enabled after OnCandyTweenFinished.
		freezing.timerTween.enabled = false;
		freezing.candyTexture = Add<UITexture>(freezing.gameObject, "Candy");
		freezing.stickTexture = Add<UITexture>(freezing.gameObject, "Stick");

		FinalPhotoPanel final = Panel(State.DecorationScene).AddComponent<FinalPhotoPanel>();
		final.background = Picture(final.gameObject, "Background", "Patterns/Default");
		final.candyStickText = Add<UITexture>(final.gameObject, "CandyStick");
		final.candyParent = Child(final.gameObject, "CandyParent");
		// EatingPaint.InitializeEverything reads GetComponent<Renderer>() on its own object, so
		// the Renderer must be added to the same object first.
		final.mpaint = Add<Renderer>(final.gameObject, "EatingPaint").gameObject.AddComponent<EatingPaint>();
		final.mpaint.enabled = false;
		final.buttonsPanel = Child(final.gameObject, "Buttons", false);
		final.lockCharacter = Child(final.gameObject, "LockCharacter");
		final.unlockCharacter = Child(final.gameObject, "UnlockCharacter");
		// Range(3, 5) yields 3 to 7, so this loads five textures, Characters/3 to Characters/7.
		// Index 0 holds Characters/3.
		final.lockCharactersTex = Enumerable.Range(3, 5).Select(i => Resources.Load<Texture>("Characters/" + i)).ToArray();

		Panel(State.PrivacyPolicy).AddComponent<PrivacyPolicyPanel>();

		RateScript rate = Panel(State.RateUsPanel).AddComponent<RateScript>();
		rate.emptyStar = Resources.Load<Texture>("Stars/Empty");
		rate.fullStar = Resources.Load<Texture>("Stars/Full");
		rate.starsRoot = Child(rate.gameObject, "Stars");
		// Adds star children named 1 to 5, all empty at first. Screen prints them as, for example,
		// 1=Stars/Empty.
		for (int i = 1; i <= 5; i++) {
			Add<UITexture>(rate.starsRoot, i.ToString()).mainTexture = rate.emptyStar;
		}

		// These panels get a bare BasePanel so that Play's GetComponent<BasePanel>() finds one on
		// every panel. BasePanel declares no methods, so any touch on them prints that it is no
		// handler.
		foreach (State state in new[] { State.Store, State.DailyBonusPopup, State.WatchVideoPopUp }) {
			Panel(state).AddComponent<BasePanel>();
		}

		// Runs one frame before printing, as Play does after every touch.
		PlayerLoop.Frame();
		Console.WriteLine(Screen());
	}

	/// <summary>
	/// Splitting drops empty entries, so extra spaces are ignored and a blank line does nothing.
	/// "wait" with no number throws IndexOutOfRangeException.
	/// </summary>
	public static void Play(string line){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		if (words[0] == "wait") {
			// The invariant culture reads "8.5" as eight and a half whatever the machine's locale.
			PlayerLoop.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		} else {
			BasePanel panel = Top().GetComponent<BasePanel>();
			// DeclaredOnly limits the lookup to public instance methods declared on the panel's
			// own class, so inherited methods are never called. An overloaded name makes GetMethod
			// throw AmbiguousMatchException.
			MethodInfo handler = panel.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (handler == null) {
				Console.WriteLine(words[0] + " is no handler of " + panel.GetType().Name);
				return;
			}
			object[] arguments = null;
			if (handler.GetParameters().Length > 0) {
				// The object is looked up by name anywhere below the panel. For example,
				// "OnFlavourClicked 2" passes the grid picture named 2.
				GameObject target = words.Length > 1 ? Find(panel.gameObject, words[1]) : null;
				if (target == null) {
					Console.WriteLine(words[0] + " needs an object of the panel: " + (words.Length > 1 ? words[1] + " is none" : "none named"));
					return;
				}
				arguments = new object[] { target };
			}
			// Parameterless handlers are invoked with a null argument array.
			handler.Invoke(panel, arguments);
		}
		// A wait is also followed by a frame and a printed screen.
		PlayerLoop.Frame();
		Console.WriteLine(Screen());
	}

	// The panel on top: the one of UI Root's panels that is shown.
	public static GameObject Top(){
		// The last active child of UI Root counts as the one on top.
		return GameNavigationController.Instance.transform.Cast<Transform>().Last(panel => panel.gameObject.activeSelf).gameObject;
	}

	/// <summary>
	/// Searches depth first: each child's own name is checked before its descendants, and earlier
	/// siblings' subtrees come before later siblings. The first match wins, parent itself is never
	/// matched, and null means no match.
	/// </summary>
	public static GameObject Find(GameObject parent, string name){
		foreach (Transform child in parent.transform) {
			GameObject found = child.gameObject.name == name ? child.gameObject : Find(child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	static string Screen(){
		// The bracketed state is the top of the navigation stack. The names after it come from the
		// active panel under UI Root.
		return "[" + GameNavigationController.Instance.navigationStack.Peek() + "] " + string.Join(" ", Shown(Top()));
	}

	/// <summary>
	/// Walks depth first and skips each inactive child together with everything under it. A texture
	/// name is appended when present, as in 2=Stars/Full.
	/// </summary>
	static IEnumerable<string> Shown(GameObject parent){
		foreach (Transform child in parent.transform) {
			if (child.gameObject.activeSelf) {
				Texture texture = child.GetComponent<UITexture>()?.mainTexture;
				yield return child.gameObject.name + (texture != null ? "=" + texture.name : "");
				foreach (string shown in Shown(child.gameObject)) {
					yield return shown;
				}
			}
		}
	}

	static GameObject Child(GameObject parent, string name, bool active = true){
		GameObject child = new GameObject(name);
		// The parent is set before the active flag, so the child's state is decided inside its
		// final place in the tree.
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	static T Add<T>(GameObject parent, string name, bool active = true) where T : Component {
		return Child(parent, name, active).AddComponent<T>();
	}

	static UITexture Picture(GameObject parent, string name, string texture, bool active = true){
		UITexture picture = Add<UITexture>(parent, name, active);
		picture.mainTexture = Resources.Load<Texture>(texture);
		return picture;
	}

	/// <summary>
	/// Adds count components of T, each with the given enabled flag. It returns the object so that
	/// calls can nest, as in With&lt;BoxCollider&gt;(With&lt;TweenScale&gt;(…)).
	/// </summary>
	static GameObject With<T>(GameObject gameObject, int count = 1, bool enabled = true) where T : Behaviour {
		for (int i = 0; i < count; i++) {
			gameObject.AddComponent<T>().enabled = enabled;
		}
		return gameObject;
	}

	// A grid of pictures named by their index, each with a lock icon as its first child.
	static GameObject[] Grid(GameObject panel, int count, string textures){
		// Child returns the Lock object, so .transform.parent.gameObject steps back to the
		// picture. Grid(panel, 8, "Fruits/")[3] is the picture 3 with child Lock3.
		return Enumerable.Range(0, count).Select(i => Child(Picture(panel, i.ToString(), textures + i).gameObject, "Lock" + i).transform.parent.gameObject).ToArray();
	}
}
