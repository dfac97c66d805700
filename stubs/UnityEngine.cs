// A plain stand-in for the Unity engine, not the engine: only the members that the scripts call, and
// the few that the host (example/) and the tests need to drive it, each doing the engine's work at
// its smallest. Output stands in for the renderer and the speaker: the HUD's text, scene names, sounds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	}
	public struct Quaternion { public static Quaternion identity; }
	public struct Color {
		public float r, g, b;
		public static Color white = new Color { r = 1, g = 1, b = 1 }, red = new Color { r = 1 };
	}
	public struct Rect { public Rect (float x, float y, float width, float height) { } }
	public enum KeyCode { Space }
	/// <summary>
	/// A fixed width here; in Unity, Screen.width reports the real window's width.
	/// </summary>
	public static class Screen { public static int width = 800; }

	public class Object {
		public virtual string name { get; set; }
		// Copies the object and its components into the running scene.
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			// Unlike Unity, the copy keeps the original's name, where Unity appends "(Clone)". The
			// original's child objects are not copied, and the rotation argument is ignored.
			var copy = (GameObject)original.MemberwiseClone ();
			copy.components = original.components.Select (c => (Component)c.MemberwiseClone ()).ToList ();
			copy.components.ForEach (c => c.gameObject = copy);
			copy.transform.parent = null;
			copy.transform.position = position;
			Engine.objects.Add (copy);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public List<Component> components = new List<Component> ();
		public Transform transform { get { return GetComponent<Transform> (); } }
		public GameObject (string name) { this.name = name; AddComponent<Transform> (); Engine.objects.Add (this); }
		public T AddComponent<T> () where T : Component, new() { var c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		/// <summary>
		/// A tag that no object has gives null here. Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.objects.FirstOrDefault (o => o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component {
			return Engine.objects.Where (o => o.transform.Under (transform)).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { internal bool started; }

	public class Transform : Component {
		Vector3 local;	// the offset from the parent, or the world position without one
		Transform up;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 position {
			// Only the parent's position is added. Unity also applies the parent's rotation and
			// scale.
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}
		public Transform parent {
			get { return up; }
			set { var world = position; up = value; position = world; }
		}
		internal bool Under (Transform t) { return this == t || up != null && up.Under (t); }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic, useGravity = true, detectCollisions = true;
	}
	public class Collider : Component { public bool enabled = true; }
	public class Collision { public GameObject gameObject; public Collider collider; public Transform transform; }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		public void Play () { isPlaying = true; Console.WriteLine ("sound: " + clip.name); }
		public void Stop () { isPlaying = false; }
	}
	public class Sprite : Object { }
	public class SpriteRenderer : Component { public Sprite sprite; public Color color = Color.white; }
	public class Camera : Behaviour {
		/// <summary>
		/// Any Camera is returned here, while Unity returns the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); } }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
	public static class Time { public static float time; }

	public static class Input {
		static HashSet<string> pressed = new HashSet<string> (), down = new HashSet<string> (), up = new HashSet<string> ();
		// Host side: the key goes down in the next frame and up in the frame after it.
		public static void Press (string key) { lock (pressed) pressed.Add (key); }
		internal static void Next () { lock (pressed) { up = down; down = new HashSet<string> (pressed); pressed.Clear (); } }
		public static bool GetKeyDown (string key) { return down.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return GetKeyDown (key.ToString ().ToLower ()); }
		public static bool GetKeyUp (string key) { return up.Contains (key); }
	}

	public static class Application {
		internal static int next = -1;
		public static int loadedLevel;
		public static void LoadLevel (string name) { next = Engine.levels.FindIndex (l => l.name == name); }
		public static void LoadLevel (int index) { next = index; }
	}

	public static class GUI {
		internal static List<string> fields = new List<string> ();
		/// <summary>
		/// Records the text and draws nothing. Unity draws an editable field and returns what the
		/// user typed.
		/// </summary>
		public static string TextField (Rect position, string text, int maxLength) { fields.Add (text); return text; }
	}

	// Host side: the levels in build order, the running scene, and one frame of the engine's loop.
	public static class Engine {
		public static List<(string name, Action layout)> levels = new List<(string, Action)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static string hud = "";
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		const float step = 0.02f;

		public static void Frame () {
			Input.Next ();
			if (Application.next >= 0) {
				objects.Clear ();
				touching.Clear ();
				Application.loadedLevel = Application.next;
				Application.next = -1;
				Console.WriteLine ("scene: " + levels[Application.loadedLevel].name);
				levels[Application.loadedLevel].layout ();
			}
			var scripts = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var s in scripts.Where (s => s.enabled && !s.started).ToList ()) {
				s.started = true;
				Send (s, "Start");
			}
			Physics ();
			foreach (var s in scripts) if (s.enabled && s.started) Send (s, "Update");
			GUI.fields.Clear ();
			foreach (var s in scripts) if (s.enabled && s.started) Send (s, "OnGUI");
			var line = string.Join (" | ", GUI.fields);
			if (line != hud && line != "") Console.WriteLine (line);
			hud = line;
			Time.time += step;
		}

		static void Send (Component script, string message, params object[] args) {
			var method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (script, args.Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}

		static bool Moving (Collider c) { var body = c.rigidbody; return body != null && !body.isKinematic; }

		static void Physics () {
			foreach (var body in objects.Select (o => o.GetComponent<Rigidbody> ()).Where (b => b != null && !b.isKinematic)) {
				if (body.useGravity) body.velocity.y -= 9.81f * step;
				body.transform.position += new Vector3 (body.velocity.x * step, body.velocity.y * step, body.velocity.z * step);
			}
			var colliders = objects.Select (o => o.GetComponent<Collider> ())
				.Where (c => c != null && c.enabled && (c.rigidbody == null || c.rigidbody.detectCollisions)).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			foreach (var a in colliders) foreach (var b in colliders) {
				if (a == b || !Moving (a) || Moving (b) && now.Contains ((b, a))) continue;
				Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
				float ox = (sa.x + sb.x) / 2 - Math.Abs (pa.x - pb.x), oy = (sa.y + sb.y) / 2 - Math.Abs (pa.y - pb.y);
				if (ox < -0.001f || oy < -0.001f) continue;
				now.Add ((a, b));
				if (Moving (b) || ox <= 0 || oy <= 0) continue;
				// A moving body is pushed out of a still collider along the shallower axis.
				if (ox < oy) {
					a.transform.position += new Vector3 (Math.Sign (pa.x - pb.x) * ox, 0, 0);
					a.rigidbody.velocity.x = 0;
				} else {
					a.transform.position += new Vector3 (0, Math.Sign (pa.y - pb.y) * oy, 0);
					a.rigidbody.velocity.y = 0;
				}
			}
			foreach (var (a, b) in now.Except (touching).ToList ()) {
				Enter (a, b);
				Enter (b, a);
			}
			touching = now;
		}

		static void Enter (Collider self, Collider other) {
			var col = new Collision { gameObject = other.gameObject, collider = other, transform = other.transform };
			foreach (var s in self.gameObject.components.OfType<MonoBehaviour> ().ToList ()) Send (s, "OnCollisionEnter", col);
		}
	}
}
