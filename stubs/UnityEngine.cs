// A plain stand-in for the Unity engine, which cannot run here: only what src/ calls and what the
// host (example/Program.cs) needs to drive it. Objects, components, a frame loop, coroutines,
// trigger overlaps of circles, resources and level loads do their work; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// In this stub only a Prefab from Resources.Load can be copied, by running its builder,
		/// and any other object fails the cast. Unity clones any object.
		/// </summary>
		public static Object Instantiate(Object original) {
			return ((Prefab)original).build();
		}
	}

	// What Resources.Load gives for a prefab: the host's builder of a fresh copy.
	public class Prefab : Object {
		public Func<GameObject> build;
	}

	public class TextAsset : Object {
		public string text;
		public override string ToString() { return text; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		/// <summary>
		/// Only this object's flag changes in this stub, so its children stay active and keep
		/// getting messages. In Unity, deactivating a parent also makes its children inactive in
		/// the hierarchy.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Quaternion rotation;
		/// <summary>
		/// Here the parent only links a child for enumeration: the child's position does not follow
		/// its parent as it does in Unity.
		/// </summary>
		public Transform parent;
		public IEnumerator GetEnumerator() {
			return Engine.objects.Where(o => o.transform.parent == this).Select(o => o.transform).ToList().GetEnumerator();
		}
	}

	public class MonoBehaviour : Component {
		public bool started;
		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(string methodName) {
			Engine.Resume((IEnumerator)GetType().GetMethod(methodName, Engine.flags).Invoke(this, null));
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	// There is no screen: a GUIText that becomes shown writes its text to the console.
	public class GUIText : Component {
		public string text;
		bool shown = true;
		public bool enabled {
			get { return shown; }
			set { if (value && !shown) Debug.Log(text); shown = value; }
		}
	}

	public class Collider2D : Component {}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	// No gravity and no contacts: a force or torque changes the speed over one fixed step.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public void AddForce(Vector2 force) {
			velocity.x += force.x * Time.fixedDeltaTime;
			velocity.y += force.y * Time.fixedDeltaTime;
		}
		public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime; }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public void Set(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Touch {}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time {
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	// The host sets a key press or touches; they last one frame.
	public static class Input {
		public static bool anyKeyDown;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public static class Resources {
		public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file)) return new TextAsset { text = File.ReadAllText(file) };
			return prefabs.ContainsKey(path) ? new Prefab { build = prefabs[path] } : null;
		}
	}

	// The host registers each level's name and builder; a load happens at the end of the frame.
	public static class Application {
		public static List<(string name, Action build)> levels = new List<(string, Action)>();
		public static int loadedLevel, pending = -1;
		public static void LoadLevel(int index) { pending = index; }
		/// <summary>
		/// An unregistered name gives index -1, which in this stub leaves no load pending. Unity
		/// reports an error instead.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(levels.FindIndex(l => l.name == name)); }
	}

	// Unity's frame loop, called by the host: 50 frames a second, one fixed step a frame.
	public static class Engine {
		public const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static List<GameObject> objects = new List<GameObject>();
		static List<(IEnumerator routine, int due)> coroutines = new List<(IEnumerator, int)>();
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		public static void Play(float seconds) {
			for (int i = Frames(seconds); i > 0; i--) Frame();
		}

		static int Frames(float seconds) { return (int)Math.Round(seconds / Time.fixedDeltaTime); }

		public static void Frame() {
			Time.frameCount++;
			Send("FixedUpdate");
			Physics();
			Send("Update");
			foreach (var c in coroutines.Where(c => c.due <= Time.frameCount).ToList()) {
				coroutines.Remove(c);
				Resume(c.routine);
			}
			Send("LateUpdate");
			Send("OnPreRender");
			Input.anyKeyDown = false;
			Input.touches = new Touch[0];
			if (Application.pending >= 0) {
				objects.Clear();
				coroutines.Clear();
				touching.Clear();
				Application.loadedLevel = Application.pending;
				Application.pending = -1;
				Application.levels[Application.loadedLevel].build();
			}
		}

		public static void Resume(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			var wait = routine.Current as WaitForSeconds;
			coroutines.Add((routine, Time.frameCount + (wait == null ? 1 : Frames(wait.seconds))));
		}

		// Calls the message on each script of the objects active when the phase begins, with Start first.
		static void Send(string message) {
			foreach (var o in objects.Where(o => o.activeSelf).ToList()) {
				foreach (var script in o.components.OfType<MonoBehaviour>().ToList()) {
					if (!o.activeSelf) break;
					// This stub never calls Awake or OnEnable, whereas Unity calls both before
					// Start.
					if (!script.started) {
						script.started = true;
						Call(script, "Start");
					}
					Call(script, message);
				}
			}
		}

		static void Call(MonoBehaviour script, string message, params object[] args) {
			var method = script.GetType().GetMethod(message, flags);
			if (method != null) method.Invoke(script, args);
		}

		static void Physics() {
			foreach (var body in objects.Where(o => o.activeSelf).Select(o => o.rigidbody2D).Where(b => b != null)) {
				body.transform.position.x += body.velocity.x * Time.fixedDeltaTime;
				body.transform.position.y += body.velocity.y * Time.fixedDeltaTime;
			}
			var circles = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < circles.Count; i++) {
				for (int j = i + 1; j < circles.Count; j++) {
					Vector3 a = circles[i].transform.position, b = circles[j].transform.position;
					float dx = a.x - b.x, dy = a.y - b.y, r = circles[i].radius + circles[j].radius;
					// Any overlap of two active circles counts as a trigger here. Unity also needs
					// an isTrigger collider and a Rigidbody2D in the pair.
					if (dx * dx + dy * dy < r * r) now.Add((circles[i], circles[j]));
				}
			}
			foreach (var pair in now) Trigger(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in touching.Where(p => !now.Contains(p))) Trigger(pair, "OnTriggerExit2D");
			touching = now;
		}

		static void Trigger((CircleCollider2D a, CircleCollider2D b) pair, string message) {
			foreach (var script in pair.a.gameObject.components.OfType<MonoBehaviour>()) Call(script, message, pair.b);
			foreach (var script in pair.b.gameObject.components.OfType<MonoBehaviour>()) Call(script, message, pair.a);
		}
	}
}
