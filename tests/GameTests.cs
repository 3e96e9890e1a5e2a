/*
 * Plays the example scene through Scene.Play the same way the console program does, with a line
 * for each touch. Console output is captured in a StringWriter, and the tests assert on the
 * printed screens and on the log lines in the same text. xUnit makes a new instance for each test,
 * so the constructor reroutes Console, resets the volume and reloads the scene every time. The
 * route arrays build on each other, so later tests replay the earlier steps before adding their
 * own. Game state is read from the navigation stack's top, from the GameManager and InAppPurchases
 * singletons, and from components found by name under the shown panel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameNavigationController.GameState;

// Each test loads the example's scene and plays it as the player would, a line a touch (one class: the scene is shared).
public class GameTests {

	static readonly string[] ToMixture = { "OnPlayButtonClicked", "OnFlavourClicked 2" };
	/// <summary>
	/// Each wait gives the previous step game time before the next button is pressed. The mixture
	/// test checks, for example, that the blender is full after wait 7.
	/// </summary>
	static readonly string[] ToShapes = ToMixture.Concat(new[] { "OnJugButtonPressed", "wait 7", "OnSugarButtonClicked", "wait 3", "OnFruitsButtonPressed", "wait 3", "OnBlenderButtonPressed", "wait 5", "OnNextButtonClicked" }).ToArray();
	/// <summary>
	/// Waiting 8.5 seconds while the machine button is held fills the mould. The route ends with
	/// PushNextPanel, which one test leaves out with SkipLast(1).
	/// </summary>
	static readonly string[] ToFreezing = ToShapes.Concat(new[] { "OnShapeSelection 1", "OnMachineButtonPressed", "wait 8.5", "PushNextPanel" }).ToArray();
	static readonly string[] ToFinal = ToFreezing.Concat(new[] { "OnCandyTweenFinished", "OnFreezingLayerTweenFinished", "PushNextPanel", "wait 1.5" }).ToArray();

	/// <summary>
	/// Output builds up across every Scene.Load within one test, which is why Screen takes only the
	/// last line.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests(){
		// Output is rerouted before Load so that the first screen is captured. A volume of 1 makes
		// the main menu show SoundOn.
		Console.SetOut(output);
		AudioListener.volume = 1f;
		Scene.Load();
	}

	string Play(params string[] lines){
		foreach (string line in lines) {
			Scene.Play(line);
		}
		// Returns all the output since the test began, not only this call's lines, so Contains may
		// also match text printed earlier.
		return output.ToString();
	}

	// The last screen that the example printed.
	string Screen => output.ToString().TrimEnd().Split('\n').Last();
	static State Top => GameNavigationController.Instance.navigationStack.Peek();
	static GameManager Game => Singleton<GameManager>.Instance;
	static InAppPurchases Purchases => Singleton<InAppPurchases>.Instance;
	/// <summary>
	/// Throws NullReferenceException when the shown panel has no object of that name.
	/// </summary>
	static T Get<T>(string name) => Scene.Find(Scene.Top(), name).GetComponent<T>();

	[Fact]
	public void MainMenuOpensWithTheSoundIconOfTheVolume(){
		Assert.Equal("[MainMenu] SoundOn", Screen);
		// The banner is hidden just before the main menu's screen view is logged.
		Assert.Contains("AdvertisementManager.HideBannerAd\nGoogleAnalytics.LogScreenView MainMenu", output.ToString());
		AudioListener.volume = 0f;
		// The scene is reloaded at volume 0 to check the other icon.
		Scene.Load();
		Assert.Equal("[MainMenu] SoundOff", Screen);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes(){
		// The handler name must match the panel's method spelling exactly, because Play finds it
		// by reflection.
		Play("OnSoundButtonClickecd");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("[MainMenu] SoundOff", Screen);
		Play("OnSoundButtonClickecd");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("[MainMenu] SoundOn", Screen);
	}

	[Fact]
	public void PrivacyPolicyOpensAndOkReturnsToTheMenu(){
		Play("OnPrivacyPolicyButtonClicked");
		Assert.Equal(State.PrivacyPolicy, Top);
		Play("OnOkButtonClicked");
		Assert.Equal("[MainMenu] SoundOn", Screen);
	}

	[Fact]
	public void RateUsFillsTheStarsAndMailsForTwo(){
		Play("OnFeedBackClicked", "btnStarClicked 2");
		// Two stars fill stars 1 and 2 and leave 3 to 5 empty.
		Assert.Equal("[RateUsPanel] Stars 1=Stars/Full 2=Stars/Full 3=Stars/Empty 4=Stars/Empty 5=Stars/Empty", Screen);
		string log = Play("btnRate");
		Assert.Equal("[MainMenu] SoundOn", Screen);
		// Two stars lead to a feedback mail and never to the store.
		Assert.Contains("Application.OpenURL mailto:info@feedback.example?subject=Deficiencies%20in%20Ice%20Candy%20Maker&body=", log);
		Assert.DoesNotContain("market:", log);
	}

	[Fact]
	public void RateUsOpensTheStoreForThreeAndNotNowCloses(){
		string log = Play("OnFeedBackClicked", "btnStarClicked 3", "btnRate", "OnFeedBackClicked", "btnNotNow");
		// Three stars open the store page exactly once, even though the panel is opened twice.
		Assert.Single(log.Split('\n'), line => line.StartsWith("Application.OpenURL market://details?id=" + Constants.GAME_BUNDLE_ID));
		Assert.DoesNotContain("mailto:", log);
		Assert.Equal("[MainMenu] SoundOn", Screen);
	}

	[Fact]
	public void MoreGamesOpensTheMakersStorePage(){
		Assert.Contains("Application.OpenURL " + Constants.MORE_GAMES_URL, Play("OnMoreGamesButtonClicked"));
	}

	[Fact]
	public void StoreAndDailyBonusOpenTheirPanels(){
		Play("OnStoreButtonClicked");
		Assert.Equal(State.Store, Top);
		// The Store panel has only a BasePanel with no handlers, so the scene must be reloaded to
		// leave it.
		Scene.Load();
		Play("OnDailyBonusButtonClicked");
		Assert.Equal(State.DailyBonusPopup, Top);
	}

	[Fact]
	public void PlayShowsTheLocksAndAFreeFruitGoesToTheMixture(){
		Play("OnPlayButtonClicked");
		// Fruits 0 to 2 show no lock, while 3 to 7 show theirs.
		Assert.Equal("[SelectionScene] 0=Fruits/0 1=Fruits/1 2=Fruits/2 3=Fruits/3 Lock3 4=Fruits/4 Lock4 5=Fruits/5 Lock5 6=Fruits/6 Lock6 7=Fruits/7 Lock7", Screen);
		Play("OnFlavourClicked 2");
		Assert.Equal(State.MixtureScene, Top);
		Assert.Equal(2, Game.flavourSelectionIndex);
		Assert.StartsWith("[MixtureScene] Fruit2=Fruits/2 JugButton", Screen);
	}

	[Fact]
	public void LockedFruitsAndShapesOpenTheUnlockPopUp(){
		Play("OnPlayButtonClicked", "OnFlavourClicked 4");
		Assert.Equal(State.WatchVideoPopUp, Top);
		Assert.Same(Game.fruitsDictionary["4"], Purchases.itemToUnlock);
		// A locked fruit leaves the selected index at 0 and sends its name and texture to the
		// unlock pop-up.
		Assert.Equal(("Oranges", "Fruits/4", 0), (Purchases.itemToUnlockText, Purchases.itemToUnlockTexture.name, Game.flavourSelectionIndex));

		Scene.Load();
		// After a reload, the full route reaches the shape grid, where shape 5 is locked.
		Play(ToShapes.Append("OnShapeSelection 5").ToArray());
		Assert.Equal(State.WatchVideoPopUp, Top);
		Assert.Same(Game.shapesDictionary["5"], Purchases.itemToUnlock);
		Assert.Equal(("Shape", "CandyShapes/5", 0), (Purchases.itemToUnlockText, Purchases.itemToUnlockTexture.name, Game.shapeSelectionIndex));
	}

	[Fact]
	public void MixtureStepsUnlockEachOtherAndNextGoesToTheShapes(){
		Play(ToMixture);
		Assert.False(Get<BoxCollider>("SugarButton").enabled);
		Play("OnJugButtonPressed", "wait 7");
		Assert.Equal(1f, Get<UI2DSprite>("WaterInBlender").fillAmount);
		Assert.Equal((true, false), (Get<BoxCollider>("SugarButton").enabled, Get<BoxCollider>("FruitsButton").enabled));
		// Sugar pouring stops within the three seconds of waiting.
		Assert.Contains("AudioSource stops Sounds/SugarPouring", Play("OnSugarButtonClicked", "wait 3"));
		Assert.True(Get<BoxCollider>("FruitsButton").enabled);
		Play("OnFruitsButtonPressed", "wait 3");
		Assert.Contains("Blender BlenderLid FruitsInPlate=PlateFruits/2 ButtonGesture BlenderButton", Screen);
		Assert.True(Get<BoxCollider>("BlenderButton").enabled);
		Play("OnBlenderButtonPressed", "wait 5");
		// The blender's colour tween targets flavour 2's colour, the fruit chosen on the route.
		Assert.Equal(Game.flavorColors[2], Get<TweenColor>("WaterInBlender").to);
		Assert.EndsWith("NextButton", Screen);
		Play("OnNextButtonClicked");
		Assert.Equal(State.StickSelectionScene, Top);
	}

	[Fact]
	public void AFreeShapeGoesToPouring(){
		Play(ToShapes.Append("OnShapeSelection 1").ToArray());
		Assert.Equal(1, Game.shapeSelectionIndex);
		Assert.StartsWith("[PourLiquidScene] CandyShape=CandyShapes/1 ", Screen);
	}

	[Fact]
	public void HoldingTheMachineButtonFillsTheMouldThenNextGoesToFreezing(){
		// Stops short of PushNextPanel, so the pouring screen can be checked first.
		Play(ToFreezing.SkipLast(1).ToArray());
		Assert.Equal(1f, Get<UITexture>("CandyFilling").fillAmount);
		Assert.Equal(Game.flavorColors[2].r, Get<UITexture>("CandyFilling").color.r);
		Assert.EndsWith("MachineButton NextButton", Screen);
		Play("PushNextPanel");
		Assert.Equal(State.FreezeScene, Top);
	}

	[Fact]
	public void ReleasingTheMachineButtonStopsTheFilling(){
		// The button is released after 3 of the roughly 8.5 seconds needed to fill the mould.
		Play(ToShapes.Concat(new[] { "OnShapeSelection 1", "OnMachineButtonPressed", "wait 3", "OnMachineButtonReleased" }).ToArray());
		float filled = Get<UITexture>("CandyFilling").fillAmount;
		Play("wait 2");
		Assert.InRange(filled, 0.1f, 0.9f);
		// Two more seconds change nothing once the button is up.
		Assert.Equal(filled, Get<UITexture>("CandyFilling").fillAmount);
		Assert.EndsWith("MachineButton", Screen);
	}

	[Fact]
	public void FreezingClosesTheFreezerAndShinesAtTheEnd(){
		Play(ToFreezing);
		// The freezer starts open, showing the white candy of shape 1 and stick 0.
		Assert.Equal("[FreezeScene] OpenFreezer FreezerAnimation Timer Candy=CandyWhite/1 Stick=CandySticks/0", Screen);
		Assert.Equal(Game.flavorColors[2].g, Get<UITexture>("Candy").color.g);
		Play("OnCandyTweenFinished");
		Assert.StartsWith("[FreezeScene] ClosedFreezer FreezerAnimation", Screen);
		Assert.True(Get<TweenPosition>("Timer").enabled);
		Assert.Contains("AudioSource stops Sounds/FreezerRunning\nParticleSystem plays on UI Root", Play("OnFreezingLayerTweenFinished"));
		Assert.False(Get<TweenRotation>("FreezerAnimation").enabled);
		Play("PushNextPanel");
		Assert.Equal(State.DecorationScene, Top);
	}

	[Fact]
	public void FinalScreenEatsTheCandyAndGoesHome(){
		string log = Play(ToFinal);
		Assert.Equal("[DecorationScene] Background=Patterns/Default CandyStick=CandySticks/0 EatingPaint Buttons LockCharacter", Screen);
		Assert.Contains("CandyParent Candy=Candy EatingPaint", log);
		Assert.Contains("Texture2D.ReadPixels", log);
		Assert.Contains("EatingPaint.InitializeEverything with Texture2D 1280x720", log);
		Assert.Contains("NativeShare.ShareScreenshotWithText Hey, Checkout this awesome game", Play("OnShareButtonClicked"));
		Assert.Contains("Application.OpenURL " + Constants.MORE_GAMES_URL, Play("OnMoreGamesButtonClicked"));
		Play("OnHomeButtonClicked");
		// Home leaves only MainMenu on the navigation stack.
		Assert.Equal(new[] { State.MainMenu }, GameNavigationController.Instance.navigationStack);
	}

	[Fact]
	public void FinalScreenOffersTheFirstLockedFruitUntilAllAreUnlockedAndReplays(){
		Play(ToFinal.Append("OnLockCharacterClicked").ToArray());
		Assert.Equal(State.WatchVideoPopUp, Top);
		// Fruit 3 is the first locked fruit, and its picture is Characters/3,
		// lockCharactersTex[0].
		Assert.Same(Game.fruitsDictionary["3"], Purchases.itemToUnlock);
		Assert.Equal(("Grapes", "Characters/3"), (Purchases.itemToUnlockText, Purchases.itemToUnlockTexture.name));

		Scene.Load();
		foreach (BaseItem fruit in Game.fruitsDictionary.Values) {
			// With every fruit unlocked, the final screen shows UnlockCharacter instead of
			// LockCharacter.
			fruit.isLocked = false;
		}
		Play(ToFinal);
		Assert.EndsWith("Buttons UnlockCharacter", Screen);
		Play("OnReplayButtonClicked");
		Assert.Equal(State.SelectionScene, Top);
	}
}
