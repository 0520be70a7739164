// The engine stand-in's own loop: what the engine does between the scripts. It sends the messages
// by name (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy, OnTrigger*,
// OnLevelWasLoaded), runs coroutines, clones and destroys objects and loads scenes. Its public
// members are the host's part: register scenes and assets, build objects, step frames, send input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Real seconds one frame lasts; FixedUpdate runs every <c>Time.fixedDeltaTime</c> of scaled time.</summary>
		public static float frameTime = 0.02f;

		/// <summary>Exceptions the scripts threw; the engine logs them and goes on, as the engine does.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
		static readonly List<KeyValuePair<AsyncOperation, string>> pendingAdditive = new List<KeyValuePair<AsyncOperation, string>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static int nextOrder, building;
		static bool inFrame;
		static string pendingLevel;
		static float fixedTime;
		internal static float levelLoadTime;

		// ---- The host's part ----

		/// <summary>Registers a scene: what its objects are, built by <paramref name="build"/> when it loads.</summary>
		public static void AddScene(string name, int buildIndex, Action build) { scenes[name] = new KeyValuePair<int, Action>(buildIndex, build); }

		/// <summary>Makes <c>Resources.Load(path)</c> return the asset.</summary>
		public static void AddAsset(string path, Object asset) { Resources.assets[path] = asset; }

		/// <summary>An object outside the scene, as a prefab: its scripts get no messages until it is instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		/// <summary>Creates objects as a scene load does: their fields are set first, then Awake and OnEnable run.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) FlushAwake();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Steps frames until this many seconds of real time have passed.</summary>
		public static void Run(float seconds)
		{
			Step(Mathf.FloorToInt(seconds / frameTime + 0.5f));
		}

		/// <summary>Input as the UI sends it: the message goes to every script on an active object.</summary>
		public static void Send(GameObject go, string message, object argument = null)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, message, argument);
		}

		public static void Click(GameObject go) { Send(go, "OnClick"); }

		/// <summary>Destroys every object and forgets scenes, assets, input and time: a new start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); pendingAwake.Clear(); pendingStart.Clear(); coroutines.Clear(); pendingDestroy.Clear();
			scenes.Clear(); pendingAdditive.Clear(); touching.Clear(); errors.Clear(); Resources.assets.Clear();
			building = 0; inFrame = false; pendingLevel = null; fixedTime = 0; levelLoadTime = 0;
			Time.time = 0; Time.timeScale = 1; Time.frameCount = 0; Time.deltaTime = Time.fixedDeltaTime;
			Input.heldKeys.Clear(); Input.heldButtons.Clear(); Input.axes.Clear();
			Input.acceleration = Vector3.zero; Input.mousePosition = Vector3.zero;
			Application.loadedLevelName = ""; Application.loadedLevel = 0; Application.quitRequested = false; Application.openedURLs.Clear();
			Random.seed = 0;
		}

		// ---- Objects ----

		internal static int Register(GameObject go) { objects.Add(go); return nextOrder++; }

		static bool InScene(GameObject go) { return !go.destroyed && !go.transform.root.gameObject.isPrefab; }

		internal static List<GameObject> SceneObjects() { return objects.Where(g => InScene(g) && g.activeInHierarchy).ToList(); }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && !mb.destroyed) all.Add(mb);
			return all;
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children.ToList()) all.AddRange(Subtree(child.gameObject));
			return all;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && InScene(c.gameObject)) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (building > 0) { pendingAwake.Add(mb); return; }
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
			pendingStart.Add(mb);
		}

		static void FlushAwake()
		{
			List<MonoBehaviour> waiting = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in waiting) if (InScene(mb.gameObject)) Wake(mb);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value) return;
			List<GameObject> tree = Subtree(go);
			List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
			go.activeSelf = value;
			if (!InScene(go)) return;
			for (int i = 0; i < tree.Count; i++)
			{
				if (tree[i].activeInHierarchy == before[i]) continue;
				foreach (Component c in tree[i].components.ToList())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (value)
					{
						if (!mb.awoken) Wake(mb);
						else if (mb.enabled) Call(mb, "OnEnable");
					}
					else
					{
						StopCoroutines(mb);
						if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.awoken && mb.gameObject.activeInHierarchy && InScene(mb.gameObject))
				Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (GameObject go in Subtree(clone))
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour mb) Wake(mb);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// The engine copies what it serializes: public fields and [SerializeField] ones; the
		// stand-ins' own components (this assembly) keep all their state. References to the
		// original's own parts are pointed at the clone's.
		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Engine).Assembly;
					if (serialized) f.SetValue(target, Remap(f.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// An object of a [Serializable] class gets a shallow copy, so whatever it references
			// stays shared between the clone and the original; Unity's serializer copies nested
			// serializable data in depth.
			if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false))
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			return value;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = Subtree(go);
				List<MonoBehaviour> scripts = tree.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
				bool live = InScene(go) && go.activeInHierarchy;
				foreach (MonoBehaviour mb in scripts)
					if (live && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnDisable");
				foreach (MonoBehaviour mb in scripts)
					if (InScene(go) && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb); }
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
					StopCoroutines(mb);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---- Scenes ----

		internal static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (inFrame) pendingLevel = name;
			else Load(name);
		}

		static void Load(string name)
		{
			pendingLevel = null;
			// Objects created while the old scene unloads (by OnDestroy) go with it.
			for (int pass = 0; pass < 10; pass++)
			{
				List<GameObject> doomed = objects.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.isPrefab && !g.destroyed).ToList();
				if (doomed.Count == 0) break;
				foreach (GameObject go in doomed) DestroyNow(go);
			}
			pendingDestroy.RemoveAll(d => d.Key == null);
			KeyValuePair<int, Action> scene = scenes[name];
			Application.loadedLevelName = name;
			Application.loadedLevel = scene.Key;
			levelLoadTime = Time.time;
			Build(scene.Value);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.awoken) Call(mb, "OnLevelWasLoaded", scene.Key);
		}

		internal static AsyncOperation LoadLevelAdditive(string name)
		{
			AsyncOperation op = new AsyncOperation();
			if (scenes.ContainsKey(name)) pendingAdditive.Add(new KeyValuePair<AsyncOperation, string>(op, name));
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return op;
		}

		// ---- The frame ----

		static void Frame()
		{
			inFrame = true;
			Time.frameCount++;
			foreach (KeyValuePair<AsyncOperation, string> load in pendingAdditive.ToList())
			{
				pendingAdditive.Remove(load);
				Build(scenes[load.Value].Value);
				load.Key.isDone = true;
			}
			RunStarts();
			float scaled = frameTime * Time.timeScale;
			Time.time += scaled;
			while (Time.fixedDeltaTime > 0 && fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "FixedUpdate");
				Triggers();
				RunStarts();
			}
			Time.deltaTime = scaled;
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
			RunCoroutines();
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToList())
			{
				if (d.Value > Time.time + 1e-5f) continue;
				pendingDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			inFrame = false;
			if (pendingLevel != null) Load(pendingLevel);
		}

		static void RunStarts()
		{
			List<MonoBehaviour> later = new List<MonoBehaviour>();
			while (pendingStart.Count > 0)
			{
				List<MonoBehaviour> now = pendingStart.ToList();
				pendingStart.Clear();
				foreach (MonoBehaviour mb in now)
				{
					if (mb.destroyed || mb.started) continue;
					if (!mb.enabled || !mb.gameObject.activeInHierarchy) { later.Add(mb); continue; }
					mb.started = true;
					Call(mb, "Start");
				}
			}
			pendingStart.AddRange(later);
		}

		/// <summary>
		/// Unlike Unity, a pair counts without any isTrigger flag or Rigidbody, and no
		/// OnTriggerExit is sent when a pair stops overlapping, so scripts only ever get
		/// OnTriggerEnter and OnTriggerStay.
		/// </summary>
		static void Triggers()
		{
			List<Collider> colliders = SceneObjects().SelectMany(g => g.components).OfType<Collider>().Where(c => !c.destroyed).ToList();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Live(a) || !Live(b) || !a.Overlaps(b)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					Send(a.gameObject, message, b);
					if (Live(a) && Live(b)) Send(b.gameObject, message, a);
				}
			}
			touching = now;
		}

		static bool Live(Collider c) { return c.enabled && !c.destroyed && c.gameObject.activeInHierarchy; }

		// ---- Coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.finished = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { co.finished = true; return; }
			co.waitFor = co.routine.Current;
			co.yieldedFrame = Time.frameCount;
			if (co.waitFor is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
			else if (co.waitFor is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested);
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frameCount <= co.yieldedFrame) return false;
			if (co.waitFor is WaitForSeconds) return Time.time + 1e-5f >= co.resumeAt;
			if (co.waitFor is AsyncOperation op) return op.isDone;
			if (co.waitFor is Coroutine child) return child.finished;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.finished) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.finished = true;
				else if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.finished);
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.finished = true;
		}

		// ---- Messages ----

		// A message is a method by name, public or not, declared on the script's class or a base
		// class; the most derived one is called. A method without parameters also takes a message
		// sent with an argument, as the engine allows.
		static MethodInfo Find(Type type, string message, int arguments)
		{
			string key = type.FullName + "." + message + "/" + arguments;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == message).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == arguments)
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			methods[key] = found;
			return found;
		}

		static void Call(MonoBehaviour mb, string message, object argument = null)
		{
			MethodInfo m = Find(mb.GetType(), message, argument != null ? 1 : 0);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 1 ? new[] { argument } : null;
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Debug.LogError(e);
		}
	}
}
