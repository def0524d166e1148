// Stand-in for the Unity engine: only the members that src/ calls, and World, the host's side of
// it. It runs the scripts' callbacks by name on a fixed step with plain physics; it renders nothing.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, System.Math.Max(min, max));
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class Application
	{
		/// <summary>
		/// Loads at once, destroying the earlier objects and building the new scene inside the
		/// call, whereas Unity's LoadLevel completes the load only at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (var o in World.objects) Object.Destroy(o);
			World.objects.Clear();
			World.scenes[name]();
		}
	}

	public class Object
	{
		internal bool destroyed;
		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		/// <summary>
		/// The object counts as gone at once, as false and skipped by later steps, whereas Unity
		/// delays the actual destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) => obj.destroyed = true;

		/// <summary>
		/// The rotation argument is ignored and only the components are copied, one shallow copy
		/// each, whereas Unity sets the rotation and copies child objects too.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject { tag = from.tag };
			copy.transform.position = position;
			copy.transform.localScale = from.transform.localScale;
			foreach (var c in from.components) {
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour b) b.started = false;
				copy.components.Add(clone);
			}
			foreach (var c in copy.components) World.Call(c, "Awake");
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject()
		{
			transform = new Transform { gameObject = this };
			World.objects.Add(this);
		}

		public GameObject gameObject => this;
		/// <summary>
		/// This only records the flag, so the step keeps calling the object's scripts, whereas
		/// Unity stops calling them on an inactive object.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(System.Type type) => components.Find(type.IsInstanceOfType);
		/// <summary>
		/// An unknown tag gives an empty array and inactive objects are included, whereas Unity
		/// throws for an undefined tag and returns only active objects.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => World.objects.Where(o => !o.destroyed && o.tag == tag).ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			World.Call(c, "Awake");
			return c;
		}

		internal void Send(string name, object value)
		{
			foreach (var c in components.ToArray()) World.Call(c, name, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value) => gameObject.Send(methodName, value);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void InvokeRepeating(string methodName, float time, float repeatRate) => World.repeats.Add(new World.Repeat { behaviour = this, name = methodName, due = World.time + time, rate = repeatRate });
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		internal Vector3 velocity, force;
		public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
	}

	public class Camera : Component
	{
		public bool enabled = true;
		public float fieldOfView = 60;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	/// <summary>
	/// The host's side of the stand-in: the scene's objects, the scenes that LoadLevel can build,
	/// and the fixed step that calls the scripts.
	/// </summary>
	public static class World
	{
		public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal class Repeat { public MonoBehaviour behaviour; public string name; public double due; public float rate; }
		internal static readonly List<Repeat> repeats = new List<Repeat>();
		internal static double time;
		static HashSet<(Rigidbody, Rigidbody)> touching = new HashSet<(Rigidbody, Rigidbody)>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		public static void Run(float seconds)
		{
			for (var steps = (int)System.Math.Round(seconds / Time.fixedDeltaTime); steps > 0; steps--) Step();
		}

		public static void Step()
		{
			// By index, so that objects made in a Start get their own Start in this step too.
			for (var i = 0; i < objects.Count; i++)
				foreach (var b in objects[i].components.OfType<MonoBehaviour>().ToArray())
					if (!b.started && !b.gameObject.destroyed) { b.started = true; Call(b, "Start"); }
			var live = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.started).ToArray();
			foreach (var b in live) if (!b.gameObject.destroyed) Call(b, "FixedUpdate");
			Physics();
			time += Time.fixedDeltaTime;
			foreach (var b in live) if (!b.gameObject.destroyed) Call(b, "Update");
			foreach (var r in repeats.ToArray())
				for (; !r.behaviour.gameObject.destroyed && r.due <= time + Time.fixedDeltaTime / 2; r.due += r.rate) Call(r.behaviour, r.name);
			repeats.RemoveAll(r => r.behaviour.gameObject.destroyed);
			objects.RemoveAll(o => o.destroyed);
		}

		// Forces move the bodies (no gravity, friction or bounce); bodies whose centres come closer
		// than the mean of their x scales begin to touch, and each gets OnCollisionEnter once.
		static void Physics()
		{
			var bodies = objects.Where(o => !o.destroyed).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToArray();
			foreach (var r in bodies) {
				r.velocity += r.force * (Time.fixedDeltaTime / r.mass);
				r.force = default;
				r.transform.position += r.velocity * Time.fixedDeltaTime;
			}
			var now = new HashSet<(Rigidbody, Rigidbody)>();
			for (var i = 0; i < bodies.Length; i++)
				for (var j = i + 1; j < bodies.Length; j++) {
					Rigidbody a = bodies[i], b = bodies[j];
					if ((a.transform.position - b.transform.position).magnitude >= (a.transform.localScale.x + b.transform.localScale.x) / 2) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.Send("OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = a.velocity - b.velocity });
					b.gameObject.Send("OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = b.velocity - a.velocity });
				}
			touching = now;
		}

		internal static void Call(Component c, string name, object value = null)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			method?.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
