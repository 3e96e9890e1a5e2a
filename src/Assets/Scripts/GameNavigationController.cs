/*
 * Keeps a stack of open panel instances beside a stack of their GameState values. Pushing hides
 * the top panel and instantiates the prefab at the state's enum value, so panels must follow the
 * enum's order. Popping destroys the top panel and shows the one below.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameNavigationController : MonoBehaviour {

	public enum GameState {
		MainMenu,
		SelectionScene,
		MixtureScene,
		StickSelectionScene,
		PourLiquidScene,
		FreezeScene,
		DecorationScene,
		PrivacyPolicy,
		RateUsPanel,
		Store,
		DailyBonusPopup,
		WatchVideoPopUp
	}

	public static GameNavigationController Instance;

	public GameObject[] panels;
	public Stack<GameState> navigationStack = new Stack<GameState>();
	Stack<GameObject> openPanels = new Stack<GameObject>();

	void Awake(){
		Instance = this;
	}

	void Start(){
		PushPanel (GameState.MainMenu);
	}

	public void PushPanel(GameState state){
		if (openPanels.Count > 0) {
			openPanels.Peek ().SetActive (false);
		}
		openPanels.Push (NGUITools.AddChild (gameObject, panels [(int)state]));
		navigationStack.Push (state);
	}

	public void PopMenu(){
		navigationStack.Pop ();
		Destroy (openPanels.Pop ());
		if (openPanels.Count > 0) {
			openPanels.Peek ().SetActive (true);
		}
	}

	public void PopMenuToState(GameState state){
		// Pops until the state is on top; if the state is not on the stack, Peek on the emptied
		// stack throws InvalidOperationException.
		while (navigationStack.Peek () != state) {
			PopMenu ();
		}
	}
}
