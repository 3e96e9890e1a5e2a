/*
 * Gives each type T an Instance found in the scene, or created when none exists.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	public static T Instance {
		get {
			T instance = FindObjectOfType<T> ();
			if (instance == null) {
				instance = new GameObject (typeof(T).Name).AddComponent<T> ();
			}
			return instance;
		}
	}
}
