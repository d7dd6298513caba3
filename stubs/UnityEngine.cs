// A stand-in for the Unity engine, not Unity: only the members of Unity 4's API that this game's
// scripts call, run the way the engine runs them, so that they build and play without it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion { public float x, y, z, w; }
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { LinuxPlayer, Android }
	public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) {} }
	public class AudioClip {}
	public class Texture {}
	public class Collision { public Collider collider; }

	public class GameObject {
		// The loaded scene's objects; a load drops them.
		public static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			component.Call ("Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public void SetActive (bool value) { activeSelf = value; }
		public static GameObject FindWithTag (string tag) { return scene.FirstOrDefault (o => o.activeSelf && o.tag == tag); }

		// Calls the named method, private ones too, on each script of the object.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ())
				component.Call (methodName, value);
		}

		public void SendMessageUpwards (string methodName) {
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage (methodName);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal object Call (string methodName, object value = null) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke (this, method.GetParameters ().Length == 0 ? null : new [] { value });
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
		// Where LookAt turned the transform: the way to its target.
		public Vector3 forward;
		public void LookAt (Transform target) { forward = target.position - position; }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class Collider : Behaviour {}
	public class BoxCollider : Collider {}
	public class SpriteRenderer : Behaviour {}
	public class Animation : Behaviour {}
	public class Rigidbody : Component { public bool isKinematic; }
	public class TextMesh : Component { public string text; }

	public class AudioSource : Behaviour {
		public void Play () { Debug.Log (name + " plays its sound"); }
		public void PlayOneShot (AudioClip clip) { Debug.Log (name + " plays a clip"); }
	}

	public class Camera : Behaviour {
		public static Camera main { get { return GameObject.FindWithTag ("MainCamera").camera; } }
		public Ray ScreenPointToRay (Vector3 position) { return new Ray { origin = position }; }
	}

	public class WaitForSeconds {
		public double left;
		public WaitForSeconds (float seconds) { left = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		bool started;
		List<IEnumerator> routines = new List<IEnumerator> ();

		public void StartCoroutine (string methodName, object value) {
			IEnumerator routine = (IEnumerator)Call (methodName, value);
			if (routine.MoveNext ())
				routines.Add (routine);
		}

		// One frame: a load asked for completes; Start runs once before the first Update of each
		// enabled script on an active object, then Update; then the coroutines go on.
		public static void Frame (float seconds) {
			Application.Load ();
			Time.deltaTime = seconds * Time.timeScale;
			List<MonoBehaviour> scripts = GameObject.scene.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour script in scripts) {
				if (!script.enabled || !script.gameObject.activeSelf)
					continue;
				if (!script.started) {
					script.started = true;
					script.Call ("Start");
				}
				script.Call ("Update");
			}
			foreach (MonoBehaviour script in scripts)
				foreach (IEnumerator routine in script.routines.ToArray ()) {
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					// Float frames fall a hair short of whole seconds.
					if (wait != null && (wait.left -= Time.deltaTime) > 1e-5)
						continue;
					if (!routine.MoveNext ())
						script.routines.Remove (routine);
				}
		}
	}

	public static class Time {
		public static float deltaTime, timeScale = 1;
	}

	public static class Input {
		// Set by the host for one frame.
		public static Vector3 mousePosition;
		public static bool buttonDown;
		public static KeyCode keyUp;
		public static bool GetMouseButtonDown (int button) { return button == 0 && buttonDown; }
		public static bool GetKeyUp (KeyCode key) { return key == keyUp; }
	}

	public static class Physics {
		// A flat check: the enabled collider of an active object under the ray's x and y.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { collider = GameObject.scene.Where (o => o.activeSelf).Select (o => o.GetComponent<Collider> ())
				.FirstOrDefault (c => c != null && c.enabled && Math.Abs (c.transform.position.x - ray.origin.x) < 0.5f
					&& Math.Abs (c.transform.position.y - ray.origin.y) < 0.5f) };
			return hit.collider != null;
		}
	}

	public static class Application {
		// Set by the host: the build list, the platform, and what builds a scene's objects.
		public static string[] levels;
		public static RuntimePlatform platform;
		public static Action<string> build;
		public static int loadedLevel;
		internal static int asked = -1;
		public static string loadedLevelName { get { return levels [loadedLevel]; } }
		public static void LoadLevel (int index) { asked = index; }
		public static void LoadLevel (string name) { asked = Array.IndexOf (levels, name); }

		internal static void Load () {
			if (asked < 0)
				return;
			loadedLevel = asked;
			asked = -1;
			GameObject.scene.Clear ();
			build (loadedLevelName);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { int value; ints.TryGetValue (key, out value); return value; }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class Debug {
		static string last;

		// A line that repeats the one just printed is not printed again (TargetPod logs every frame).
		public static void Log (object message) {
			if (message.ToString () != last)
				Console.WriteLine (message);
			last = message.ToString ();
		}
	}

	public class AndroidJavaObject {
		protected string className;
		public AndroidJavaObject (string className) { this.className = className; }
		public void Call (string methodName) { Debug.Log ("Android: " + className + "." + methodName + " ()"); }

		public T CallStatic<T> (string methodName) where T : AndroidJavaObject {
			Call (methodName);
			return (T)new AndroidJavaObject (className);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass (string className) : base (className) {} }
}
