/*
 * Lets any caller play this GameObject's ParticleSystem through the last-awakened static instance.
 */
using UnityEngine;

public class EmitShineParticles : MonoBehaviour {

	public static EmitShineParticles Instance;

	void Awake(){
		Instance = this;
	}

	public void EmitTheParticles(){
		GetComponent<ParticleSystem> ().Play ();
	}
}
