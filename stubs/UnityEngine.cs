// Stand-in for the Unity engine (UnityEngine): only the members that src/ and the start call.
// It runs scripts by Unity's rules (Awake when alive, Start before the first frame, Update each
// frame, coroutines and Invoke in scaled time) and prints what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		[NonSerialized] internal bool destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => other is Object o && this == o;
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Copies the object with its children and components; fields that pointed inside the
		/// original point inside the copy.
		/// </summary>
		public static T Instantiate<T> (T original, Transform parent) where T : Object
		{
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			GameObject copy = Skeleton (source, parent, map);
			copy.name += "(Clone)";
			foreach (var pair in map.ToArray ())
				for (Type type = pair.Key.GetType (); pair.Key is Component && type != typeof (Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsDefined (typeof (NonSerializedAttribute)))
							field.SetValue (pair.Value, Map (field.GetValue (pair.Key), map));
			Engine.Wake (copy);
			return (T)map [original];
		}

		static GameObject Skeleton (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (source.name) { tag = source.tag, active = source.active };
			copy.transform.SetParent (parent);
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component component in source.components.Skip (1))
				map [component] = copy.Attach ((Component)Activator.CreateInstance (component.GetType (), true));
			foreach (Transform child in source.transform.children)
				Skeleton (child.gameObject, copy.transform, map);
			return copy;
		}

		static object Map (object value, Dictionary<object, object> map)
		{
			if (value is Array array) {
				array = (Array)array.Clone ();
				for (int i = 0; i < array.Length; i++)
					array.SetValue (Map (array.GetValue (i), map), i);
				return array;
			}
			if (value is UnityEvent unityEvent)
				return unityEvent.Copy (target => Map (target, map));
			return value != null && map.TryGetValue (value, out object mapped) ? mapped : value;
		}

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame, the object is marked destroyed and
		/// unparented at once.
		/// </summary>
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go) {
				go.transform.SetParent (null);
				GameObject.all.Remove (go);
				foreach (Component component in go.components)
					component.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray ())
					Destroy (child.gameObject);
			}
		}

		/// <summary>
		/// Does nothing here, while Unity keeps the object across scene loads; this stub loads no
		/// scenes.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return GameObject.Active ().Select (go => go.GetComponent<T> ()).FirstOrDefault (found => found is not null);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool active = true;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			Attach (new RectTransform ());
			all.Add (this);
		}

		public Transform transform => (Transform)components [0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			active = value;
			Engine.Wake (this);
		}

		internal Component Attach (Component component)
		{
			component.owner = this;
			components.Add (component);
			return component;
		}

		public Component AddComponent (Type type)
		{
			Component component = Attach ((Component)Activator.CreateInstance (type, true));
			Engine.Wake (this);
			return component;
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		/// <summary>
		/// Only the active ones, this object's first, as in Unity.
		/// </summary>
		public T[] GetComponentsInChildren<T> ()
		{
			if (!activeInHierarchy)
				return new T[0];
			return GetComponents<T> ().Concat (transform.children.SelectMany (child => child.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		/// <summary>
		/// A method that no script has is silently skipped, whereas Unity's SendMessage by default
		/// logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ())
				Engine.Send (script, methodName, value);
		}

		// Newest first, so of two open menus of one name the one on top is found.
		internal static IEnumerable<GameObject> Active () => Enumerable.Reverse (all).Where (go => go.activeInHierarchy).ToArray ();
		public static GameObject Find (string name) => Active ().FirstOrDefault (go => go.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		public static GameObject[] FindGameObjectsWithTag (string tag) => Active ().Where (go => go.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag => owner.tag;
		public T GetComponent<T> () => owner.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void StartCoroutine (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Engine.Begin (new Engine.Routine { owner = this, name = methodName, steps = (IEnumerator)method.Invoke (this, null) });
		}

		public void StopCoroutine (string methodName)
		{
			Engine.routines.RemoveAll (routine => routine.owner == this && !routine.invoke && routine.name == methodName);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.Begin (new Engine.Routine { owner = this, invoke = true, steps = Delay (methodName, time) });
		}

		IEnumerator Delay (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Engine.Send (this, methodName);
		}

		public void CancelInvoke ()
		{
			Engine.routines.RemoveAll (routine => routine.owner == this && routine.invoke);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The player loop, which the host drives one fixed frame at a time.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 seconds times timeScale, unlike Unity's measured, varying
		/// frame time.
		/// </summary>
		public const float frameTime = 0.02f;
		internal static List<MonoBehaviour> live = new List<MonoBehaviour> (), pending = new List<MonoBehaviour> ();
		internal static List<Routine> routines = new List<Routine> ();
		static double now;

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public double wake;
			public bool invoke;
		}

		public static void Frame ()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			now += Time.deltaTime;
			live.RemoveAll (script => script.destroyed);
			Starts ();
			foreach (MonoBehaviour script in live.ToArray ())
				if (script.started && script.enabled && script.gameObject.activeInHierarchy)
					Send (script, "Update");
			foreach (Routine routine in routines.ToArray ()) {
				if (routine.owner.destroyed || !routine.invoke && !routine.owner.gameObject.activeInHierarchy)
					routines.Remove (routine);
				// Frames of 0.02f add up to a hair less than a wait: that is not a frame late.
				else if (routine.wake <= now + 1e-4 && routines.Contains (routine))
					Step (routine);
			}
			// Scripts that came alive late in the frame start before the next one.
			Starts ();
		}

		static void Starts ()
		{
			var waiting = new List<MonoBehaviour> ();
			while (pending.Count > 0) {
				MonoBehaviour[] batch = pending.ToArray ();
				pending.Clear ();
				foreach (MonoBehaviour script in batch) {
					if (script.destroyed)
						continue;
					if (!script.enabled || !script.gameObject.activeInHierarchy)
						waiting.Add (script);
					else {
						script.started = true;
						Send (script, "Start");
					}
				}
			}
			pending.AddRange (waiting);
		}

		/// <summary>
		/// Destroys every object, for a scene built anew.
		/// </summary>
		public static void Clear ()
		{
			foreach (GameObject go in GameObject.all.ToArray ())
				Object.Destroy (go);
			live.Clear ();
			pending.Clear ();
			routines.Clear ();
			Time.timeScale = 1;
		}

		internal static void Wake (GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour> ())
				if (!script.awoken) {
					script.awoken = true;
					live.Add (script);
					pending.Add (script);
					Send (script, "Awake");
				}
			foreach (Transform child in go.transform.children.ToArray ())
				Wake (child.gameObject);
		}

		internal static void Begin (Routine routine)
		{
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine)
		{
			bool more = false;
			try {
				more = routine.steps.MoveNext ();
			} catch (Exception e) {
				Debug.Log ("error: " + e.Message);
			}
			if (more && routines.Contains (routine))
				routine.wake = now + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			else
				routines.Remove (routine);
		}

		internal static void Send (MonoBehaviour script, string methodName, params object[] args)
		{
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Debug.Log ("error: " + e.InnerException.Message);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();

		public Transform parent => parentTransform;

		public Vector3 position {
			// Adds local positions only, ignoring the parent rotation and scale that Unity's
			// position takes into account.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent (Transform parent)
		{
			parentTransform?.children.Remove (this);
			parentTransform = parent;
			parent?.children.Add (this);
		}

		/// <summary>
		/// Adds the point to the position without the rotation and scale Unity applies.
		/// </summary>
		public Vector3 TransformPoint (Vector3 point) => position + point;
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public static class RectTransformUtility
	{
		// Screen and world points are one here: there is no camera to project through.
		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = new Vector2 (screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	/// <summary>
	/// No physics runs: unlike Unity, overlapping colliders send no OnTriggerEnter2D, which
	/// Host.Drop sends by hand.
	/// </summary>
	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	/// <summary>
	/// Nothing is drawn here, so an animation has nothing to play.
	/// </summary>
	public class Animator : Behaviour
	{
		public void SetBool (string name, bool value)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;

		public void Play ()
		{
			if (!mute)
				Console.WriteLine ("music: " + clip.name);
		}

		public void PlayOneShot (AudioClip clip)
		{
			if (!mute)
				Console.WriteLine ("sound: " + clip.name);
		}

		/// <summary>
		/// Empty: Unity stops the playing clip, but here a clip only prints its name.
		/// </summary>
		public void Stop ()
		{
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed) => random = new System.Random (seed);
		/// <summary>
		/// Backed by System.Random, so a seed gives a different sequence from Unity's generator.
		/// </summary>
		public static int Range (int minInclusive, int maxExclusive) => random.Next (minInclusive, maxExclusive);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		public static event Action quitting;

		/// <summary>
		/// Prints the link where Unity would open it in a browser.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("open url: " + url);

		public static void Quit ()
		{
			Console.WriteLine ("quit");
			quitting?.Invoke ();
		}
	}

	/// <summary>
	/// Kept as key=value lines in a plain text file whose path the host sets.
	/// </summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, int> values;

		public static string path {
			set {
				file = value;
				values = null;
			}
		}

		static Dictionary<string, int> Values => values ??= File.Exists (file) ? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => int.Parse (pair [1])) : new Dictionary<string, int> ();

		public static int GetInt (string key) => Values.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => Values [key] = value;
		public static bool HasKey (string key) => Values.ContainsKey (key);
		/// <summary>
		/// Only this call writes the file; Unity also writes PlayerPrefs when the application
		/// quits.
		/// </summary>
		public static void Save () => File.WriteAllLines (file, Values.Select (pair => pair.Key + "=" + pair.Value));
	}
}
