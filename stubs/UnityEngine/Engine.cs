// Stand-in for the Unity engine, which no registry serves (not the engine): objects, components
// and the frame loop (Awake, Start, Update, Invoke, scene loads), with only what the game's
// scripts and the example host call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only the object's own components are copied, each shallowly with MemberwiseClone, and
		/// its children are not, unlike Unity, which copies the whole hierarchy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// A Component passed here fails this cast and throws, while Unity clones the
			// component's object and returns the copy's component.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.SetActive (source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip (1)) {
				Component clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Component c in copy.components.ToList ())
				Engine.Call (c, "Awake");
			return copy;
		}

		/// <summary>
		/// Removal happens at once, from the scene list or from the component list, while Unity
		/// delays the actual destruction until after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject)
				Engine.scene.Remove ((GameObject)obj);
			else if (obj is Component)
				((Component)obj).gameObject.components.Remove ((Component)obj);
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.Active ().SelectMany (o => o.components).OfType<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		internal bool inScene = true;
		private bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Adds what the type's RequireComponent asks for first; Awake runs at once for objects in
		/// the scene, and for a prefab's components when it is instantiated.
		/// </summary>
		public T AddComponent<T> () where T : Component
		{
			return (T)Add (typeof (T));
		}

		private Component Add (System.Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (!components.Any (r.type.IsInstanceOfType))
					Add (r.type);
			Component c = (Component)System.Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (inScene)
				Engine.Call (c, "Awake");
			return c;
		}

		/// <summary>
		/// A tag that no active object carries gives null, as in Unity, but so does a tag that was
		/// never defined, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Active ().FirstOrDefault (o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add ((this, methodName, Time.timeSinceLevelLoad + time));
		}

		public void CancelInvoke (string methodName)
		{
			Engine.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}
	}

	/// <summary>
	/// Position is local to the parent's position; the parent's rotation and scale are not applied.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt (Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation (worldPosition - position);
		}
	}

	public sealed class RequireComponent : System.Attribute
	{
		public System.Type type;

		public RequireComponent (System.Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	/// <summary>
	/// The loop the host drives: one Frame is 1/60 s of unscaled time.
	/// </summary>
	internal static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static System.Action<string> sceneBuilder;
		internal static string levelToLoad;
		private static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo> ();

		internal static List<GameObject> Active ()
		{
			return scene.Where (o => o.activeInHierarchy).ToList ();
		}

		/// <summary>
		/// A made object that stays out of the scene: no frames, no hits, until instantiated.
		/// </summary>
		internal static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject (name) { inScene = false };
			scene.Remove (prefab);
			return prefab;
		}

		internal static void Call (Component c, string method)
		{
			MethodInfo m;
			if (!methods.TryGetValue ((c.GetType (), method), out m))
				methods[(c.GetType (), method)] = m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m != null)
				m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private static bool Live (Component c)
		{
			return !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy;
		}

		private static void Begin (Component c)
		{
			c.started = true;
			Call (c, "Start");
		}

		internal static void Frame ()
		{
			Time.deltaTime = Time.timeScale / 60f;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (Component c in Active ().SelectMany (o => o.components).ToList ())
				if (!c.started && Live (c))
					Begin (c);
			foreach (Component c in Active ().SelectMany (o => o.components).ToList ()) {
				if (!Live (c))
					continue;
				if (!c.started)
					Begin (c);
				Call (c, "Update");
			}
			foreach (var i in invokes.Where (i => i.time <= Time.timeSinceLevelLoad).ToList ()) {
				if (invokes.Remove (i) && !i.target.destroyed && !i.target.gameObject.destroyed)
					Call (i.target, i.method);
			}
			Input.touches = new Touch[0];
			Input.mouseWasHeld = Input.mouseHeld;
			Input.keyDown = KeyCode.None;
			if (levelToLoad != null)
				Load ();
		}

		/// <summary>
		/// At the end of the frame the scene's objects go and the host builds the named scene.
		/// </summary>
		private static void Load ()
		{
			string name = levelToLoad;
			levelToLoad = null;
			scene.ForEach (o => o.destroyed = true);
			scene.Clear ();
			invokes.Clear ();
			Time.timeSinceLevelLoad = 0;
			System.Console.WriteLine ("load " + name);
			sceneBuilder (name);
		}

		internal static void Reset ()
		{
			scene.Clear ();
			invokes.Clear ();
			levelToLoad = null;
			PlayerPrefs.values.Clear ();
			Time.timeScale = 1;
			Time.timeSinceLevelLoad = 0;
			Input.touches = new Touch[0];
			Input.mouseHeld = Input.mouseWasHeld = false;
			Input.keyDown = KeyCode.None;
			Screen.width = 1280;
			Screen.height = 720;
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.internetReachability = NetworkReachability.NotReachable;
		}
	}
}
