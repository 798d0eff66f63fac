// Stand-in for the Unity engine (not Unity's code): the object tree, components, the scripts'
// lifecycle and the frames, with only the members that src/ and the example call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string ownName;
		public virtual string name { get { return ownName; } set { ownName = value; } }

		public static void Destroy(Object o) {
			var c = o as Component;
			if (c != null) {
				c.gameObject.components.Remove(c);
				Engine.scripts.Remove(c as MonoBehaviour);
			}
			o.destroyed = true;
		}

		// Components of that type on active objects, as an array of that type.
		public static Object[] FindObjectsOfType(Type type) {
			var found = Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// The object of that name in the loaded scene, inactive ones too; a blank placeholder where the scene lacks it.
		public static GameObject Find(string name) {
			return Engine.scene.FirstOrDefault(g => g.name == name) ?? new GameObject(name);
		}

		public void SetActive(bool value) {
			if (activeSelf == value)
				return;
			var tree = transform.Tree().Select(t => t.gameObject).ToList();
			var before = tree.Where(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			Engine.Log(this, value ? "shown" : "hidden");
			foreach (var g in tree)
				if (before.Contains(g) != g.activeInHierarchy)
					foreach (var s in g.components.OfType<MonoBehaviour>().ToArray())
						Engine.Call(s, value ? "OnEnable" : "OnDisable", null);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			var script = c as MonoBehaviour;
			if (script != null) {
				Engine.scripts.Add(script);
				Engine.Call(script, "Awake", null);
				if (activeInHierarchy)
					Engine.Call(script, "OnEnable", null);
			}
			return c;
		}

		// An engine or tk2d component that the object lacks is added blank; a script of the game is null.
		public T GetComponent<T>() where T : Component, new() {
			var c = components.OfType<T>().FirstOrDefault();
			if (c == null && typeof(T).Assembly == typeof(Object).Assembly)
				c = AddComponent<T>();
			return c;
		}

		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (var s in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(s, methodName, value);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : Component, new() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		// Self first, then the children's, of active objects.
		public T[] GetComponentsInChildren<T>() where T : Component {
			return transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentT; }
			set {
				if (parentT != null)
					parentT.children.Remove(this);
				parentT = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public void Rotate(Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		// The child of that name; a blank placeholder where the scene lacks it.
		public Transform FindChild(string name) {
			var child = children.FirstOrDefault(c => c.name == name);
			if (child == null) {
				child = new GameObject(name).transform;
				child.parent = this;
			}
			return child;
		}

		internal IEnumerable<Transform> Tree() {
			return new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
		}
	}

	// The host's side: what the Unity player does around the scripts. The example drives it.
	public static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string levelToLoad;

		// Builds the named scene's objects; set by the host.
		public static Action<string> BuildScene;
		// Runs in each physics step, after the joints have moved; the host reports its contacts there.
		public static Action PhysicsStep;

		public static void Boot(string firstScene) {
			Time.time = 0;
			Time.timeScale = 1;
			PhysicsStep = null;
			Load(firstScene);
		}

		// One frame of one fixed step; events (clicks, animation events) come after the scripts' Start.
		public static void Frame(IEnumerable<KeyCode> held, Action events = null) {
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>(held);
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Each(null);
			if (events != null)
				events();
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				foreach (HingeJoint h in Object.FindObjectsOfType(typeof(HingeJoint)))
					h.Step();
				if (PhysicsStep != null)
					PhysicsStep();
			}
			Each("Update");
			if (levelToLoad != null)
				Load(levelToLoad);
		}

		// A contact that the host reports reaches OnTriggerStay of the body's scripts.
		public static void Touch(Rigidbody body, Collider other) {
			body.SendMessage("OnTriggerStay", other);
		}

		static void Load(string level) {
			levelToLoad = null;
			foreach (var g in scene)
				g.destroyed = true;
			scene.Clear();
			scripts.Clear();
			started.Clear();
			BuildScene(level);
		}

		static void Each(string method) {
			foreach (var s in scripts.ToArray()) {
				if (s.destroyed || !s.gameObject.activeInHierarchy)
					continue;
				if (started.Add(s))
					Call(s, "Start", null);
				if (method != null && s.gameObject.activeInHierarchy)
					Call(s, method, null);
			}
		}

		internal static void Call(MonoBehaviour s, string method, object value) {
			var key = s.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				m.Invoke(s, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// One line an event a player would see or hear: the game time, the object's name (its parent's too where names repeat).
		internal static void Log(Object o, string what) {
			var label = o == null ? "Application" : o.name;
			var t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null && t.parent != null && scene.Count(g => g.name == label) > 1)
				label = t.parent.name + "/" + label;
			Console.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + label + ": " + what);
		}
	}
}
