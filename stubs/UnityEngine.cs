// Stand-in for the Unity engine, which can't run here: only the types and members that the game's scripts call.
// GameObjects form a scene, and PlayerLoop, which the example program drives, lets game time pass as the Unity player would.
// Nothing is drawn and no sound is heard: Debug.Log writes to standard output, and what would be seen or heard is logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine.UI {
}

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only GameObjects are handled here: destroying a component does nothing in this stub,
		/// unlike Unity, which removes it. The GameObject is detached and marked at once, while
		/// Unity destroys it after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj){
			if (obj is GameObject gameObject) {
				gameObject.transform.parent = null;
				Transform.roots.Remove(gameObject.transform);
				gameObject.destroyed = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object {
			return PlayerLoop.Live<T>().FirstOrDefault();
		}

		// Copies the GameObject with its children and components; the copies' references into the original's hierarchy point at the copies.
		public static GameObject Instantiate(GameObject original){
			Dictionary<object, object> copies = new Dictionary<object, object>();
			// The copy keeps the original's name and none of its scripts get Awake here, unlike
			// Unity, which adds "(Clone)" to the name and calls Awake on the copy's active
			// scripts.
			GameObject copy = original.Copy(copies);
			foreach (Component component in copies.Values.OfType<Component>()) {
				component.Remap(copies);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Transform.roots.Add(transform);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value){
			// No OnEnable or OnDisable is called here, unlike Unity, which sends them when the
			// object's active state changes.
			activeSelf = value;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>(){
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component {
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		internal GameObject Copy(Dictionary<object, object> copies){
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.localScale = transform.localScale;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component component in components.Skip(1)) {
				copies[component] = component.Clone();
				copy.components.Add((Component)copies[component]);
			}
			foreach (Transform child in transform) {
				child.gameObject.Copy(copies).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}

		internal Component Clone(){
			return (Component)MemberwiseClone();
		}

		internal void Remap(Dictionary<object, object> copies){
			for (Type type = GetType(); type != typeof(Object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(this);
					if (value is Object[] array) {
						array = (Object[])array.Clone();
						for (int i = 0; i < array.Length; i++) {
							if (array[i] != null && copies.TryGetValue(array[i], out object element)) array[i] = (Object)element;
						}
						field.SetValue(this, array);
					} else if (value != null && copies.TryGetValue(value, out object copy)) {
						field.SetValue(this, copy);
					}
				}
			}
		}
	}

	public class Transform : Component, IEnumerable {
		internal static List<Transform> roots = new List<Transform>();
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent {
			get { return parentTransform; }
			set {
				(parentTransform == null ? roots : parentTransform.children).Remove(this);
				parentTransform = value;
				(value == null ? roots : value.children).Add(this);
			}
		}

		public Transform GetChild(int index){
			return children[index];
		}

		public IEnumerator GetEnumerator(){
			return children.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time){
			PlayerLoop.invokes.Add((this, methodName, PlayerLoop.time + time));
		}

		public void StartCoroutine(IEnumerator routine){
			if (routine.MoveNext()) PlayerLoop.coroutines.Add((this, routine));
		}

		internal void Call(string methodName){
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	// The Unity player's loop, at 60 frames a second: Start once before the first Update of each active, enabled MonoBehaviour,
	// FixedUpdate 50 times a second, Update, due Invokes and coroutines (a yield waits one frame).
	public static class PlayerLoop {
		internal static List<(MonoBehaviour behaviour, string methodName, double time)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static double time;
		static double fixedTime;

		public static void NewScene(){
			Transform.roots.Clear();
			invokes.Clear();
			coroutines.Clear();
			started.Clear();
			time = fixedTime = 0;
		}

		public static void Wait(float seconds){
			for (int frame = 0; frame < Math.Round(seconds * 60); frame++) Frame();
		}

		public static void Frame(){
			time += 1.0 / 60;
			for (bool starting = true; starting;) {
				starting = false;
				foreach (MonoBehaviour behaviour in Live<MonoBehaviour>()) {
					if (behaviour.isActiveAndEnabled && started.Add(behaviour)) {
						behaviour.Call("Start");
						starting = true;
					}
				}
			}
			for (; fixedTime + 0.02 <= time; fixedTime += 0.02) CallStarted("FixedUpdate");
			CallStarted("Update");
			foreach (var invoke in invokes.FindAll(invoke => invoke.time <= time + 1e-6)) {
				invokes.Remove(invoke);
				if (!invoke.behaviour.gameObject.destroyed) invoke.behaviour.Call(invoke.methodName);
			}
			foreach (var coroutine in coroutines.ToArray()) {
				// Disabling the behaviour ends its coroutines here. In Unity, only deactivating or
				// destroying the GameObject stops them, and a disabled behaviour's coroutines go
				// on.
				if (!coroutine.behaviour.isActiveAndEnabled || !coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
			}
		}

		static void CallStarted(string methodName){
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>()) {
				if (started.Contains(behaviour) && behaviour.isActiveAndEnabled) behaviour.Call(methodName);
			}
		}

		// The components of type T on the scene's active GameObjects.
		internal static List<T> Live<T>(){
			List<T> live = new List<T>();
			foreach (Transform root in Transform.roots.ToArray()) Collect(root, live);
			return live;
		}

		static void Collect<T>(Transform transform, List<T> live){
			if (!transform.gameObject.activeSelf) return;
			live.AddRange(transform.gameObject.components.OfType<T>());
			foreach (Transform child in transform) Collect(child, live);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	public struct Rect {
		/// <summary>
		/// The arguments are dropped, unlike Unity's Rect, which keeps its position and size.
		/// </summary>
		public Rect(float x, float y, float width, float height){
		}
	}

	public static class Mathf {
		public static int CeilToInt(float f){
			return (int)Math.Ceiling(f);
		}

		public static float Clamp01(float value){
			return Math.Clamp(value, 0f, 1f);
		}
	}

	public class Texture : Object {
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture {
		public Texture2D(){
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain){
			name = "Texture2D " + width + "x" + height;
		}

		public void ReadPixels(Rect source, int destX, int destY){
			Debug.Log("Texture2D.ReadPixels: no renderer, nothing to read");
		}

		public void Apply(){
		}
	}

	public class Sprite : Object {
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class BoxCollider : Behaviour {
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
		public Color startColor;

		public void Play(){
			Debug.Log("ParticleSystem plays on " + gameObject.name);
		}
	}

	public class AudioClip : Object {
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// This is settable here and stays true from Play until Stop, unlike Unity, where isPlaying
		/// is read-only and turns false once a clip that isn't looping ends.
		/// </summary>
		public bool isPlaying;

		public void Play(){
			isPlaying = true;
			Debug.Log("AudioSource plays " + clip.name + (loop ? " in a loop" : ""));
		}

		public void PlayOneShot(AudioClip oneShot){
			Debug.Log("AudioSource plays " + oneShot.name);
		}

		public void Stop(){
			if (isPlaying) Debug.Log("AudioSource stops " + clip.name);
			isPlaying = false;
		}
	}

	// The game's art and sounds aren't shipped: each asset is a blank placeholder named by its path.
	public static class Resources {
		/// <summary>
		/// Any path succeeds here, unlike Unity, where a path with no asset gives null.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new(){
			return new T { name = path };
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static void OpenURL(string url){
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public class WWW {
		public static string EscapeURL(string s){
			return WebUtility.UrlEncode(s);
		}
	}

	public class WaitForEndOfFrame {
	}

	public class HideInInspector : Attribute {
	}
}
