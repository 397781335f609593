// Stand-in for the Unity engine's core: objects, components, transforms, the frame life cycle,
// coroutines, scenes and assets. It simulates and renders nothing; the start program (Player/)
// registers the scene builders and plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		/// <summary>
		/// The rotation argument is ignored here, unlike Unity, which applies it to the clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position);

		internal Object Copy() => (Object)MemberwiseClone();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool inScene;
		internal List<Component> components = new List<Component>();

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			foreach (Type type in components.Where(t => t != typeof(RectTransform)))
				Attach((Component)Activator.CreateInstance(type));
			// Only objects created while a scene builder runs join the scene. A GameObject made
			// with new during play never gets Awake, Start or Update, unlike in Unity.
			Engine.Enter(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// SetActive only records the flag and wakes scripts not yet awoken; this stub never
			// sends OnEnable or OnDisable, which Unity does.
			activeSelf = value;
			Engine.Wake(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.Wake(this);
			return component;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// As in the engine, a new parent keeps the world position.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				localPosition = world - (value ? value.position : Vector3.zero);
			}
		}

		/// <summary>
		/// World position here is the plain sum of local positions up the chain, and parents'
		/// rotation and scale are ignored, unlike Unity.
		/// </summary>
		public Vector3 position => (parentTransform ? parentTransform.position : Vector3.zero) + localPosition;
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetSiblingIndex(int index)
		{
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(index, this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		/// <summary>
		/// anchoredPosition is simply localPosition here, whatever the anchors and pivot. In Unity
		/// it is measured from the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

		public void BroadcastMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in Engine.Behaviours(Engine.Subtree(gameObject)))
				Engine.Call(behaviour, methodName);
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	/// <summary>The host's side of the stand-in: scene registry, assets and the frame loop.</summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		/// <summary>Objects of the loaded scene, in creation order.</summary>
		public static readonly List<GameObject> Scene = new List<GameObject>();
		public static string SceneName = "";
		public static int Exceptions;
		public static bool Quitting;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float until;
			public int frame;
		}

		const float Epsilon = 0.0001f;
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static string pendingScene;
		static int frame;

		/// <summary>Runs one frame of 0.02 s game time.</summary>
		public static void Frame()
		{
			frame++;
			// Each frame advances exactly fixedDeltaTime times timeScale and runs FixedUpdate at
			// most once. Unity's deltaTime follows real frame time, and Unity may run FixedUpdate
			// several times per frame. The loop never sends LateUpdate.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Each("Start");
			if (Time.timeScale > 0)
				Each("FixedUpdate");
			Each("Start"); // for objects that FixedUpdate created
			Each("Update");
			Resume(false);
			Resume(true);
			foreach (var entry in doomed.Where(d => d.at <= Time.time + Epsilon).ToList())
			{
				doomed.Remove(entry);
				Kill(entry.obj);
			}
			if (pendingScene == null)
				return;
			Load(pendingScene);
			Each("Start"); // as in the engine, no input reaches a scene before its Start has run
		}

		/// <summary>Destroys every scene object, runs the scene's builder, then wakes its objects.</summary>
		public static void Load(string name)
		{
			Clear();
			SceneName = name;
			building = true;
			try { Scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in Scene.ToList())
				Wake(go);
		}

		/// <summary>Puts the engine back to its first state, with no scene loaded.</summary>
		public static void Reset()
		{
			Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Exceptions = 0;
			Quitting = false;
			PlayerPrefs.Forget();
			Physics2D.gravity = new Vector2(0, -9.81f);
			Input.acceleration = Vector3.zero;
			Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
		}

		static void Clear()
		{
			foreach (GameObject root in Scene.Where(g => !g.transform.parent).ToList())
				Kill(root);
			routines.Clear();
			doomed.Clear();
			pendingScene = null;
		}

		/// <summary>Runs an action as the engine runs a script: an exception is printed and counted.</summary>
		public static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
				Exceptions++;
			}
		}

		internal static void LoadLevel(string name)
		{
			if (Scenes.ContainsKey(name))
				pendingScene = name;
			else
				Console.WriteLine("Error: scene '" + name + "' is not registered");
		}

		internal static void Enter(GameObject go)
		{
			if (!building)
				return;
			go.inScene = true;
			Scene.Add(go);
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.SelectMany(c => Subtree(c.gameObject)));

		internal static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
				methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return method;
		}

		internal static void Call(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = Method(behaviour.GetType(), name);
			if (method != null)
				Guard(() => method.Invoke(behaviour, null));
		}

		internal static void Wake(GameObject go)
		{
			if (building || !go.inScene || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in Behaviours(Subtree(go)).Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours(Scene))
			{
				if (!behaviour || !behaviour.awoken || !behaviour.gameObject.activeInHierarchy || behaviour.started != (message != "Start"))
					continue;
				behaviour.started = true;
				Call(behaviour, message);
			}
		}

		internal static Object Instantiate(Object original, Vector3 position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var counterparts = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, counterparts);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position;
			Wake(clone);
			return counterparts[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> counterparts)
		{
			var go = (GameObject)source.Copy();
			counterparts[source] = go;
			go.components = new List<Component>();
			// MemberwiseClone makes shallow copies, so references to objects inside the source
			// hierarchy still point at the originals. Unity's Instantiate redirects them to the
			// clone's own objects.
			foreach (Component component in source.components)
			{
				var copy = (Component)component.Copy();
				copy.gameObject = go;
				if (copy is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
				go.components.Add(copy);
				counterparts[component] = copy;
			}
			go.transform = (Transform)counterparts[source.transform];
			go.transform.parentTransform = null;
			go.transform.children = new List<Transform>();
			go.inScene = true;
			Scene.Add(go);
			foreach (Transform child in source.transform.children)
			{
				Transform copy = Clone(child.gameObject, counterparts).transform;
				copy.parentTransform = go.transform;
				go.transform.children.Add(copy);
			}
			return go;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj)
				doomed.Add((obj, Time.time + t));
		}

		static void Kill(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Subtree(go).ToList())
				{
					foreach (Component component in g.components)
					{
						if (component is MonoBehaviour behaviour && behaviour.awoken)
							Call(behaviour, "OnDestroy");
						component.destroyed = true;
					}
					g.destroyed = true;
					Scene.Remove(g);
				}
				go.transform.parentTransform?.children.Remove(go.transform);
			}
			// Destroying a lone component only marks it: it stays in the component list,
			// GetComponent still returns it (though it tests false), and it gets no OnDestroy,
			// unlike Unity.
			obj.destroyed = true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			if (Step(routine))
				routines.Add(routine);
		}

		static bool Step(Routine routine)
		{
			bool more = false;
			Guard(() => more = routine.body.MoveNext());
			routine.frame = frame;
			routine.wait = more ? routine.body.Current : null;
			if (routine.wait is WaitForSeconds wait)
				routine.until = Time.time + wait.seconds;
			return more;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Routine routine in routines.ToList())
			{
				// A routine ends only when its owner is destroyed. Deactivating the owner's object
				// does not stop it, unlike Unity, which stops coroutines on deactivation.
				if (!routine.owner)
				{
					routines.Remove(routine);
					continue;
				}
				if ((routine.wait is WaitForEndOfFrame) != endOfFrame
					|| routine.wait is WaitForSeconds && Time.time + Epsilon < routine.until
					|| routine.wait == null && routine.frame == frame)
					continue;
				if (!Step(routine))
					routines.Remove(routine);
			}
		}
	}
}
