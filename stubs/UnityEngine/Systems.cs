// Stand-in for the Unity engine's services (not the engine): application, screen, time, input,
// saved settings, resources, cameras, ray casts and the components the scripts use. What the
// host sets (platform, screen, touches) is plain fields; what the game shows is kept or printed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Ended }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static NetworkReachability internetReachability;
		public static int targetFrameRate;

		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = name;
		}

		public static void OpenURL (string url)
		{
			System.Console.WriteLine ("open " + url);
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float timeSinceLevelLoad;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine ("log " + message);
		}
	}

	/// <summary>
	/// Kept in memory for the run; a missing key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, int> values = new SortedDictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			values.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}
	}

	/// <summary>
	/// A sprite for each PNG under the output's Resources folder.
	/// </summary>
	public static class Resources
	{
		public static Object Load (string path, System.Type systemTypeInstance)
		{
			string file = System.IO.Path.Combine (System.AppContext.BaseDirectory, "Resources", path + ".png");
			return System.IO.File.Exists (file) ? new Sprite { name = path } : null;
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets the touches and the mouse for the next frame; touches last one frame.
	/// </summary>
	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static bool mouseHeld;
		internal static bool mouseWasHeld;
		internal static KeyCode keyDown;
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseHeld && !mouseWasHeld;
		}

		public static bool GetMouseButton (int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && !mouseHeld && mouseWasHeld;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return key == keyDown;
		}
	}

	/// <summary>
	/// Plain orthographic mapping: the screen's height spans 10 units around the camera, which
	/// looks along +z.
	/// </summary>
	public class Camera : Component
	{
		public float fieldOfView = 60;

		private float unit { get { return Screen.height / 10f; } }

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 p = transform.position;
			return new Ray (new Vector3 (p.x + (position.x - Screen.width / 2f) / unit, p.y + (position.y - Screen.height / 2f) / unit, p.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3 ((position.x - p.x) * unit + Screen.width / 2f, (position.y - p.y) * unit + Screen.height / 2f, position.z - p.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest collider of an active object within the distance; each collider is a box
		/// around its object's position, sized by its scale.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			foreach (GameObject o in Engine.Active ()) {
				Collider c = o.GetComponent<Collider> ();
				if (c == null)
					continue;
				float near = 0, far = distance;
				for (int a = 0; a < 3; a++) {
					float from = ray.origin[a] - o.transform.position[a], half = System.Math.Abs (o.transform.localScale[a]) / 2, d = ray.direction[a];
					if (d == 0) {
						if (System.Math.Abs (from) > half)
							far = -1;
						continue;
					}
					float t1 = (-half - from) / d, t2 = (half - from) / d;
					near = System.Math.Max (near, System.Math.Min (t1, t2));
					far = System.Math.Min (far, System.Math.Max (t1, t2));
				}
				if (near <= far) {
					distance = near;
					hitInfo.collider = c;
					hitInfo.point = ray.origin + ray.direction * near;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool mute;
		internal string state;

		public void Play ()
		{
			state = "playing";
		}

		public void Pause ()
		{
			state = "paused";
		}

		public void PlayOneShot (AudioClip clip)
		{
			System.Console.WriteLine ("sound " + clip.name);
		}
	}

	public class Animation : Component
	{
		internal string playing;

		public void CrossFade (string animation, float fadeLength)
		{
			playing = animation;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class AudioClip : Object { }

	public class Sprite : Object
	{
		public Rect rect;
		public Rect textureRect;
	}
}
