/*
 * Plays named clips from the Sounds resource folder on two AudioSources made at Awake. One-shot
 * effects overlap on the first source. Looping background sounds share the second, so starting a
 * new loop replaces the clip already looping, and StopInGameLoop ends whichever loop is playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	AudioSource soundEffects;
	AudioSource inGameLoop;

	void Awake(){
		soundEffects = gameObject.AddComponent<AudioSource> ();
		inGameLoop = gameObject.AddComponent<AudioSource> ();
		inGameLoop.loop = true;
	}

	void PlaySound(string clipName){
		soundEffects.PlayOneShot (Resources.Load<AudioClip> ("Sounds/" + clipName));
	}

	void PlayInGameLoop(string clipName){
		inGameLoop.clip = Resources.Load<AudioClip> ("Sounds/" + clipName);
		inGameLoop.Play ();
	}

	public void StopInGameLoop(){
		inGameLoop.Stop ();
	}

	/// <summary>
	/// Each public method fixes a clip name; for example, PlayBelnderSound loads "Sounds/Belnder"
	/// into the loop source.
	/// </summary>
	public void PlayButtonClickSound(){
		PlaySound ("ButtonClick");
	}

	public void PlayCharacterSelectionSound(){
		PlaySound ("CharacterSelection");
	}

	public void PlayFinalSound(){
		PlaySound ("Final");
	}

	public void PlayLollyFreezingSound(){
		PlaySound ("LollyFreezing");
	}

	public void PlayWaterJugSound(){
		PlayInGameLoop ("WaterJug");
	}

	public void PlaySugarPouringSound(){
		PlayInGameLoop ("SugarPouring");
	}

	public void PlayBelnderSound(){
		PlayInGameLoop ("Belnder");
	}

	public void PlayIceLollyFillingSound(){
		PlayInGameLoop ("IceLollyFilling");
	}

	public void PlayFreezerRunningSound(){
		PlayInGameLoop ("FreezerRunning");
	}
}
