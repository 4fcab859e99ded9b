// Stand-in for the Unity engine's player loop and its static services (Time, Application, Resources,
// PlayerPrefs, Debug, Screen, attributes): the engine is not available here. `Engine` is this stand-in's
// own host API: the start (player/) and the tests register scenes and prefabs with it, feed input and
// run frames. Messages are sent in Unity's order; frames are a fixed 1/30 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Frame drives every service. It first carries out the destroys and additive loads queued
	/// since the last frame, then advances Time and Input and runs as many fixed steps as the
	/// accumulated time allows. After that come Start, Update, timers, coroutines, LateUpdate and
	/// OnGUI, and the queues are emptied again. Components get messages only once MarkInScene has
	/// entered their object. While LoadScene builds a scene, its components are collected in
	/// loading and woken together when it is complete, so Awake sees the whole scene. Reset must
	/// come before each world, since it also reloads PlayerPrefs from disk and sets Screen from
	/// them.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static List<GameObject> roots = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Object> destroyQueue = new List<Object>();
		static List<KeyValuePair<string, AsyncOperation>> loadQueue = new List<KeyValuePair<string, AsyncOperation>>();
		static List<Timer> timers = new List<Timer>();
		static List<Component> loading;   // components created while a scene is built: woken when it is complete
		static float fixedAccumulator;

		public static bool BuildingAsset { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static int ErrorCount { get; internal set; }

		class Timer
		{
			public Action action;
			public float at;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

		// Forgets every object and all state of a run (tests start each world with it).
		public static void Reset()
		{
			foreach (GameObject g in AllObjects(true))
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			roots = new List<GameObject>();
			behaviours = new List<MonoBehaviour>();
			destroyQueue = new List<Object>();
			loadQueue = new List<KeyValuePair<string, AsyncOperation>>();
			timers = new List<Timer>();
			prefabs.Clear();
			loading = null;
			fixedAccumulator = 0;
			QuitRequested = false;
			ErrorCount = 0;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Load();
			Screen.Reset();
			EventSystems.EventSystem.Reset();
		}

		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			List<Component> outer = loading;
			loading = new List<Component>();
			build();
			List<Component> created = loading;
			loading = outer;
			foreach (Component c in created) Wake(c);
		}

		// Builds a registered prefab once, outside the scene: no messages reach it.
		internal static GameObject Prefab(string path)
		{
			GameObject g;
			if (prefabs.TryGetValue(path, out g)) return g;
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(path, out build)) return null;
			bool outer = BuildingAsset;
			BuildingAsset = true;
			try { g = build(); }
			finally { BuildingAsset = outer; }
			prefabs[path] = g;
			return g;
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static void Frame()
		{
			EndOfFrame();   // what the start's commands queued between frames
			Time.BeginFrame();
			Input.BeginFrame();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.deltaTime > 0)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				RunStarts();
				Call("FixedUpdate");
				SafeRun(() => Physics.Simulate(Time.fixedDeltaTime));
				ResumeCoroutines(typeof(WaitForFixedUpdate));
			}
			RunStarts();
			Call("Update");
			RunTimers();
			ResumeCoroutines(null);
			Call("LateUpdate");
			Call("OnGUI");
			ResumeCoroutines(typeof(WaitForEndOfFrame));
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				List<Object> q = destroyQueue;
				destroyQueue = new List<Object>();
				foreach (Object o in q) DestroyNow(o);
			}
			while (loadQueue.Count > 0)
			{
				var q = loadQueue;
				loadQueue = new List<KeyValuePair<string, AsyncOperation>>();
				foreach (var l in q) { LoadScene(l.Key); l.Value.isDone = true; }
			}
		}

		internal static AsyncOperation QueueLoad(string name)
		{
			AsyncOperation op = new AsyncOperation();
			loadQueue.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && mb.go.activeInHierarchy) Invoke(mb, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		// ---- objects ----
		internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
		internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

		internal static void MarkInScene(GameObject g)
		{
			foreach (Transform t in g.transform.SelfAndDescendants(true))
			{
				t.go.inScene = true;
				foreach (Component c in t.go.components) ComponentAdded(c);
			}
		}

		// The scene's root objects, inactive ones included (what the start's commands look up by path).
		public static GameObject[] RootObjects() { return roots.Where(r => !r.destroyed).ToArray(); }

		internal static List<GameObject> AllObjects(bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray())
				foreach (Transform t in r.transform.SelfAndDescendants(includeInactive)) list.Add(t.go);
			return list;
		}

		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			// As in Unity, disabled components on active objects are found too.
			List<Object> list = new List<Object>();
			foreach (GameObject g in AllObjects(includeInactive))
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			if (type == typeof(GameObject)) foreach (GameObject g in AllObjects(includeInactive)) list.Add(g);
			return list;
		}

		// Unity's GameObject.Find: an active object by name, or by "a/b/c" path from a root ("/a/b" too).
		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				string first = path.Split('/')[0];
				string rest = path.Length > first.Length ? path.Substring(first.Length + 1) : "";
				foreach (GameObject r in roots.ToArray())
				{
					if (r.name != first || r.destroyed) continue;
					Transform t = rest.Length == 0 ? r.transform : r.transform.Find(rest);
					if (t != null && t.go.activeInHierarchy) return t.go;
				}
				if (name.StartsWith("/")) return null;
				foreach (GameObject g in AllObjects(false))
				{
					Transform t = g.transform.Find(path);
					if (t != null && t.go.activeInHierarchy) return t.go;
				}
				return null;
			}
			foreach (GameObject g in AllObjects(false)) if (g.name == name) return g;
			return null;
		}

		internal static Type TypeByName(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- lifecycle ----
		internal static void ComponentAdded(Component c)
		{
			if (!c.go.inScene) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !behaviours.Contains(mb)) behaviours.Add(mb);
			if (loading != null) { loading.Add(c); return; }
			Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed || !mb.go.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Invoke(mb, "Awake", null, false);
			}
			if (mb.enabledFlag && !mb.enabledCalled && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.enabledCalled = true;
				Invoke(mb, "OnEnable", null, false);
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (!mb.enabledCalled) return;
			mb.enabledCalled = false;
			Invoke(mb, "OnDisable", null, false);
		}

		internal static void ActivationChanged(GameObject g, bool wasActive)
		{
			bool now = g.activeInHierarchy;
			if (now == wasActive) return;
			foreach (Transform t in g.transform.SelfAndDescendants(!now))
				foreach (Component c in t.go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (now) { if (loading != null && loading.Contains(c)) continue; Wake(mb); }
					else
					{
						Sleep(mb);
						foreach (Coroutine co in mb.coroutines) co.done = true;
					}
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.go.inScene || !mb.go.activeInHierarchy) return;
			if (b.enabledFlag) { if (loading == null || !loading.Contains(mb)) Wake(mb); }
			else Sleep(mb);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started || mb.destroyed || !mb.awoken || !mb.enabledFlag || !mb.go.activeInHierarchy) continue;
				mb.started = true;
				Invoke(mb, "Start", null, false);
			}
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && !mb.destroyed && mb.enabledFlag && mb.go.activeInHierarchy) Invoke(mb, message, null, false);
		}

		internal static void QueueDestroy(Object o)
		{
			if ((object)o != null && !destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<Transform> all = g.transform.SelfAndDescendants(true);
				foreach (Transform t in all)
					foreach (Component c in t.go.components.ToArray()) DestroyComponent(c);
				foreach (Transform t in all) t.go.destroyed = true;
				if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
				roots.Remove(g);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.go); return; }
				DestroyComponent(comp);
				comp.go.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.go.activeInHierarchy) Sleep(mb);
				if (mb.awoken) Invoke(mb, "OnDestroy", null, false);
				foreach (Coroutine co in mb.coroutines) co.done = true;
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---- messages ----
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
			methodCache[key] = m;
			return m;
		}

		// Calls a message on a behaviour; a method returning IEnumerator runs as a coroutine. Exceptions are logged, as Unity does.
		internal static bool Invoke(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				if (withArg && arg is IConvertible && ps.Length == 1 && ps[0].ParameterType.IsPrimitive && ps[0].ParameterType != arg.GetType())
					arg = Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture);
				object[] args = ps.Length == 0 ? null : new object[] { withArg ? arg : null };
				object result = m.Invoke(mb, args);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}

		static void SafeRun(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		// ---- coroutines and timers ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			owner.coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs a coroutine up to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner.destroyed) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.waitingFor = y;
				co.resumeFrame = Time.frameCount;
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				break;
			}
			if (co.done) co.owner.coroutines.Remove(co);
		}

		static void ResumeCoroutines(Type phase)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				foreach (Coroutine co in mb.coroutines.ToArray())
				{
					if (co.done) { mb.coroutines.Remove(co); continue; }
					object w = co.waitingFor;
					bool ready;
					if (phase == null)
						ready = w == null && co.resumeFrame < Time.frameCount
							|| w is WaitForSeconds && Time.time >= co.resumeAt - 1e-5f
							|| w is Coroutine && ((Coroutine)w).done
							|| w is AsyncOperation && ((AsyncOperation)w).isDone
							|| !(w is YieldInstruction) && w != null && co.resumeFrame < Time.frameCount;
					else ready = w != null && w.GetType() == phase;
					if (!ready) continue;
					Step(co);
				}
		}

		internal static void Schedule(float delay, Action action) { timers.Add(new Timer { action = action, at = Time.time + delay }); }

		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (Time.time < t.at - 1e-5f) continue;
				timers.Remove(t);
				SafeRun(t.action);
			}
		}

		// ---- Instantiate: a deep clone whose references inside the hierarchy point at the clones ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> created = new List<Component>();
			GameObject copy = CloneObject(src, map, created);
			foreach (Component c in created) Remap(c, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (parent != null) copy.transform.SetParent(parent, false);
			if (!BuildingAsset)
			{
				if (parent == null) AddRoot(copy);
				MarkInScene(copy);
			}
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static GameObject CloneObject(GameObject src, Dictionary<object, object> map, List<Component> created)
		{
			bool outer = BuildingAsset;
			BuildingAsset = true;   // built outside the scene; MarkInScene wakes it when complete
			GameObject g = new GameObject(src.name, src.transform.GetType());
			BuildingAsset = outer;
			g.tag = src.tag; g.layer = src.layer; g.activeSelfFlag = src.activeSelfFlag;
			map[src] = g;
			Transform st = src.transform, gt = g.transform;
			map[st] = gt;
			CopyFields(st, gt);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				CopyFields(c, cc);
				cc.go = g;
				cc.destroyed = false;
				if (cc is MonoBehaviour) { MonoBehaviour m = (MonoBehaviour)cc; m.awoken = m.started = m.enabledCalled = false; }
				g.components.Add(cc);
				map[c] = cc;
				created.Add(cc);
			}
			foreach (Transform child in st.children)
			{
				if (child.destroyed) continue;
				GameObject cg = CloneObject(child.go, map, created);
				cg.transform.parentT = gt;
				gt.children.Add(cg.transform);
			}
			return g;
		}

		static readonly string[] engineFields = { "go", "awoken", "started", "enabledCalled", "coroutines", "children", "parentT", "id" };

		/// <summary>
		/// Every instance field is copied, private and [NonSerialized] ones too, and arrays and
		/// lists get a new container holding the same elements. A [Serializable] class instance is
		/// shared by reference between original and clone, whereas Unity's Instantiate copies only
		/// serialized fields and gives the clone its own copies.
		/// </summary>
		static void CopyFields(object from, object to)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && t.Namespace == "UnityEngine" && Array.IndexOf(engineFields, f.Name) >= 0) continue;
					if (Array.IndexOf(engineFields, f.Name) >= 0 && t.Assembly == typeof(Engine).Assembly) continue;
					object v = f.GetValue(from);
					if (v is Array) v = ((Array)v).Clone();
					else if (v is IList && v.GetType().IsGenericType && !(v is Array)) v = Activator.CreateInstance(v.GetType(), v);
					f.SetValue(to, v);
				}
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Array.IndexOf(engineFields, f.Name) >= 0 && t.Assembly == typeof(Engine).Assembly) continue;
					object v = f.GetValue(c);
					object m;
					if (v is Events.UnityEventBase) f.SetValue(c, ((Events.UnityEventBase)v).CopyFor(map));
					else if (v is Object && map.TryGetValue(v, out m)) f.SetValue(c, m);
					else if (v is IList && !(v is string))
					{
						IList list = (IList)v;
						for (int i = 0; i < list.Count; i++)
							if (list[i] is Object && map.TryGetValue(list[i], out m)) list[i] = m;
					}
				}
		}

		// What Unity's serializer makes of a new component's serialized fields (public or [SerializeField],
		// not [NonSerialized]): a null string, array or list becomes empty, a UnityEvent or an instance
		// of a [Serializable] class is made, the elements of an array of them too.
		internal static void Serialize(object target, int depth)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object) && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					object value = f.GetValue(target);
					Type type = f.FieldType;
					if (value == null)
					{
						if (type == typeof(string)) value = "";
						else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
						else if (typeof(Events.UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(type);
						else if (IsSerializableClass(type) && depth < 7) Serialize(value = Activator.CreateInstance(type), depth + 1);
						else continue;
						f.SetValue(target, value);
					}
					else if (type.IsArray && (type.GetElementType() == typeof(string) || IsSerializableClass(type.GetElementType())) && depth < 7)
					{
						Array array = (Array)value;
						for (int i = 0; i < array.Length; i++)
							if (array.GetValue(i) == null)
							{
								object element = type.GetElementType() == typeof(string) ? "" : Activator.CreateInstance(type.GetElementType());
								if (!(element is string)) Serialize(element, depth + 1);
								array.SetValue(element, i);
							}
					}
				}
		}

		static bool IsSerializableClass(Type type)
		{
			return type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(type) && !typeof(Events.UnityEventBase).IsAssignableFrom(type);
		}

		// ---- input from the start ----
		static readonly Dictionary<string, KeyCode> keyNames = BuildKeyNames();

		static Dictionary<string, KeyCode> BuildKeyNames()
		{
			var d = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase);
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) d[k.ToString()] = k;
			for (char ch = 'a'; ch <= 'z'; ch++) d[ch.ToString()] = (KeyCode)Enum.Parse(typeof(KeyCode), ch.ToString().ToUpper());
			for (int i = 0; i <= 9; i++) { d[i.ToString()] = KeyCode.Alpha0 + i; d["[" + i + "]"] = KeyCode.Keypad0 + i; }
			for (int i = 1; i <= 15; i++) d["f" + i] = KeyCode.F1 + i - 1;
			string[,] named = {
				{ "up", "UpArrow" }, { "down", "DownArrow" }, { "left", "LeftArrow" }, { "right", "RightArrow" },
				{ "left shift", "LeftShift" }, { "right shift", "RightShift" }, { "left ctrl", "LeftControl" }, { "right ctrl", "RightControl" },
				{ "left alt", "LeftAlt" }, { "right alt", "RightAlt" }, { "page up", "PageUp" }, { "page down", "PageDown" },
				{ "enter", "KeypadEnter" }, { "[+]", "KeypadPlus" }, { "[-]", "KeypadMinus" },
				{ "mouse 0", "Mouse0" }, { "mouse 1", "Mouse1" }, { "mouse 2", "Mouse2" },
			};
			for (int i = 0; i < named.GetLength(0); i++) d[named[i, 0]] = (KeyCode)Enum.Parse(typeof(KeyCode), named[i, 1]);
			for (int i = 0; i <= 19; i++)
			{
				d["joystick button " + i] = KeyCode.JoystickButton0 + i;
				d["joystick 1 button " + i] = KeyCode.Joystick1Button0 + i;
			}
			return d;
		}

		// A Unity key name ("f3", "left shift") or a KeyCode name ("UpArrow", "G"); KeyCode.None when unknown.
		public static KeyCode ParseKey(string name)
		{
			KeyCode k;
			return name != null && keyNames.TryGetValue(name.Trim(), out k) ? k : KeyCode.None;
		}

		public static void KeyDown(KeyCode k) { Input.Queue(k, true); }
		public static void KeyUp(KeyCode k) { Input.Queue(k, false); }
		public static void MouseMove(Vector2 screenPosition) { Input.mousePositionValue = screenPosition; }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Counts simulated frames of 1/30 s each, like unscaledTime, not wall-clock time as in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = Engine.FrameTime;
		}

		internal static void BeginFrame()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			unscaledTime += unscaledDeltaTime;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
		}
	}

	public enum RuntimePlatform { WindowsEditor, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer and English here, whatever the machine; Unity reports the actual
		/// platform and the operating system's language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		/// <summary>
		/// The program's base directory here; Unity gives the player's Data folder.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>
		/// Comes from the PERSISTENT_DATA_PATH environment variable, or else save/ under the base
		/// directory, and the folder is created on every read; Unity chooses a per-user folder
		/// itself.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "save");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void Quit() { Engine.Quit(); }
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.QueueLoad(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Engine.ErrorCount++; Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Engine.ErrorCount++; Console.WriteLine("Exception: " + e); }
		/// <summary>
		/// Draws nothing here; in Unity the line shows in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed list of three 60 Hz modes, whatever the display; Unity lists the monitor's
		/// supported modes.
		/// </summary>
		static readonly Resolution[] list = {
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static Resolution[] resolutions { get { return (Resolution[])list.Clone(); } }
		/// <summary>
		/// Reports the size last set, not the desktop's as Unity does in windowed mode.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		// The player keeps the chosen resolution for the next start, among the preferences.
		public static void SetResolution(int w, int h, bool full)
		{
			// Width and height change at once here; Unity applies a new resolution only when the
			// current frame is finished.
			width = w; height = h; fullScreen = full;
			PlayerPrefs.SetInt("Screen.width", w);
			PlayerPrefs.SetInt("Screen.height", h);
			PlayerPrefs.SetInt("Screen.fullScreen", full ? 1 : 0);
		}
		/// <summary>
		/// The refresh rate is ignored here.
		/// </summary>
		public static void SetResolution(int w, int h, bool full, int refreshRate) { SetResolution(w, h, full); }
		internal static void Reset()
		{
			width = PlayerPrefs.GetInt("Screen.width", 1280);
			height = PlayerPrefs.GetInt("Screen.height", 720);
			fullScreen = PlayerPrefs.GetInt("Screen.fullScreen") == 1;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Resources.Load: a file under the output's Resources/ folder by name without extension, made into an
	// asset by its extension, or a prefab the start registered under that path.
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void Reset() { cache.Clear(); }

		public static Object Load(string path)
		{
			GameObject prefab = Engine.Prefab(path);
			if (prefab != null) return prefab;
			Object asset;
			if (cache.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir)
				? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
				: null;
			asset = file == null ? null : FromFile(file);
			if (asset != null) cache[path] = asset;
			return asset;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/')) as T)
				.Where(o => o != null).ToArray();
		}

		/// <summary>
		/// Nothing is unloaded here: the operation comes back already done, UnloadAsset ignores its
		/// argument, and loaded assets stay in the cache until Reset.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
		public static void UnloadAsset(Object asset) { }

		static Object FromFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			Object o;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt": case ".xml": case ".bytes": o = new TextAsset { text = File.ReadAllText(file) }; break;
				// Images, materials, fonts and GUI skins come back as empty objects named after
				// the file. The file's contents are not read, so a texture is 0 by 0 and a
				// material has no shader, unlike Unity's imported assets.
				case ".png": case ".jpg": o = new Texture2D(0, 0); break;
				case ".wav": o = AudioClip.FromWav(file); break;
				case ".mat": o = new Material((Shader)null); break;
				case ".ttf": o = new Font(); break;
				case ".guiskin": o = new GUISkin(); break;
				default: return null;
			}
			o.name = name;
			return o;
		}
	}

	// Saved as one key=value file under Application.persistentDataPath, on Save and on quit.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString(p[2]);
				string key = Uri.UnescapeDataString(p[1]);
				if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (var kv in values)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(t + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
			}
			File.WriteAllLines(FilePath, lines);
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
