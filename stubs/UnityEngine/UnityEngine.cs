// Stand-in for the Unity engine: the members that the scripts call, and the few that the example needs
// to act as the host (marked "host"). No physics, no drawing, no sound card.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class GameObject {
		// host: the objects of the loaded scene
		public static readonly List<GameObject> scene = new List<GameObject> ();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		private readonly List<Component> components = new List<Component> ();

		// host
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		// active objects only
		public static GameObject Find (string name) {
			return scene.Find (o => o.activeSelf && o.name == name);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// host
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		// host: calls the method, private ones included, on every component that has it
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					object[] args = method.GetParameters ().Length == 0 ? null : new [] { value };
					method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null);
				}
			}
		}
	}

	// No hierarchy maths: a child does not turn or move with its parent.
	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
		private Vector3 angles;

		// degrees, each kept in [0, 360) as Unity reports them
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}
		public Quaternion rotation { get { return new Quaternion (angles); } }
		public Transform root { get { return parent == null ? this : parent.root; } }

		static float Wrap (float degrees) {
			degrees %= 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		public void Rotate (Vector3 eulers) {
			eulerAngles = angles + eulers;
		}

		public Transform FindChild (string name) {
			GameObject child = GameObject.scene.Find (o => o.transform.parent == this && o.name == name);
			return child == null ? null : child.transform;
		}
	}

	// a rotation kept as the euler angles of the Transform it comes from
	public struct Quaternion {
		private Vector3 euler;

		internal Quaternion (Vector3 euler) {
			this.euler = euler;
		}

		// turns v about z, then x, then y, as Unity does
		public static Vector3 operator * (Quaternion rotation, Vector3 v) {
			Turn (ref v.x, ref v.y, rotation.euler.z);
			Turn (ref v.y, ref v.z, rotation.euler.x);
			Turn (ref v.z, ref v.x, rotation.euler.y);
			return v;
		}

		static void Turn (ref float a, ref float b, float degrees) {
			double r = degrees * Math.PI / 180;
			float turned = (float)(a * Math.Cos (r) - b * Math.Sin (r));
			b = (float)(a * Math.Sin (r) + b * Math.Cos (r));
			a = turned;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude == 0 ? this : this * (1 / magnitude); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		// host: how the example prints it
		public override string ToString () {
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs (f);
		}
	}

	public static class Random {
		private static readonly System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
		// the upper bound is left out
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Time {
		// host: set to the frame's length
		public static float deltaTime;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component {}

	public class Collider2D : Component {}

	public class Collision {
		// host: the other object of the contact
		public GameObject gameObject;
	}

	public class AudioClip {
		public string name;
	}

	// the stand-in's speaker is the console
	public class AudioSource : Component {
		public AudioClip clip;

		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine ("sound: " + clip.name);
		}
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class Material {
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		// nothing is drawn, so no shader keyword has work to do
		public void EnableKeyword (string keyword) {}

		public void SetColor (string name, Color value) {
			colors [name] = value;
		}
		public Color GetColor (string name) {
			Color value;
			colors.TryGetValue (name, out value);
			return value;
		}
	}

	public static class Input {
		private static readonly HashSet<string> held = new HashSet<string> ();
		private static readonly HashSet<string> released = new HashSet<string> ();

		/// <summary>
		/// A button name that was never set gives false in this stub. Unity throws for a button
		/// that is not set up in its input manager.
		/// </summary>
		public static bool GetButton (string buttonName) {
			return held.Contains (buttonName);
		}
		// true only in the frame that follows the release
		public static bool GetButtonUp (string buttonName) {
			return released.Contains (buttonName);
		}

		// host: the button goes down and stays down, or comes up
		public static void SetButton (string buttonName, bool down) {
			if (down)
				held.Add (buttonName);
			else if (held.Remove (buttonName))
				released.Add (buttonName);
		}
		// host: the frame is over
		public static void EndFrame () {
			released.Clear ();
		}
	}

	public static class Application {
		// the folder that the program runs from, where ReqSender.exe lies
		public static string dataPath { get { return Path.TrimEndingDirectorySeparator (AppContext.BaseDirectory); } }
		public static string loadedLevelName;
		// host: the level that LoadLevel asked for; the host loads it after the current frame
		public static string levelToLoad;

		public static void LoadLevel (string name) {
			levelToLoad = name;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			private Action listeners;

			public void AddListener (Action call) {
				listeners += call;
			}
			public void Invoke () {
				if (listeners != null)
					listeners ();
			}
		}
	}
}
