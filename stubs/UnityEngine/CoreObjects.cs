// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): the engine is not available here. Hierarchy, active state, components, messages,
// coroutines, Destroy at the end of the frame and Instantiate as a deep clone are real;
// the frame loop that drives them is in CoreEngine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	/// <summary>
	/// Unity's Space also has World; this stub declares only Self.
	/// </summary>
	public enum Space { Self }
	public enum PrimitiveType { Cube }

	public class Object
	{
		static int nextId = 1;
		int id = nextId++;
		internal bool destroyed;
		string nameValue;
		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : nameValue; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else nameValue = value; }
		}

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
		public static void Destroy(Object obj, float t)
		{
			if (t <= 0) Engine.QueueDestroy(obj);
			else Engine.Schedule(t, () => Engine.QueueDestroy(obj));
		}
		/// <summary>
		/// The body is empty in this stub, while Unity marks the object to survive the loading of a
		/// new scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindAll(type, false)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool inScene;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			inScene = !Engine.BuildingAsset;
			Type transformType = Array.Find(types, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			AddComponent(transformType);
			if (inScene) Engine.AddRoot(this);
			foreach (Type t in types) if (t != transformType) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && inScene && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfFlag = value;
			Engine.ActivationChanged(this, wasActive);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			Engine.Serialize(c, 0);
			if (c is Transform && components.Count > 0)
			{
				((Transform)c).TakePlaceOf(transform);   // a RectTransform replaces the Transform, as in Unity
				components[0] = c;
				return c;
			}
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { Type t = Engine.TypeByName(type); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && activeInHierarchy && Engine.Invoke(mb, method, value, true)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			// The options argument is ignored here: every object gets DontRequireReceiver, so no
			// error is logged when nothing receives the message, unlike Unity, which logs one
			// under RequireReceiver.
			foreach (Transform t in transform.SelfAndDescendants(false)) t.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name) { return Engine.Find(name); }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			g.AddComponent<BoxCollider>();
			return g;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.GetComponent<T>();
				if (c != null && (object)c is Object o && o) return c;
			}
			return default(T);
		}

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }

		public bool CompareTag(string t) { return go.tag == t; }
		public void BroadcastMessage(string method) { go.BroadcastMessage(method); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scl = lossyScale; Quaternion rot = rotation;
			bool wasActive = go.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this);
			else Engine.RemoveRoot(go);
			parentT = p;
			if (p != null) p.children.Add(this);
			else if (go.inScene) Engine.AddRoot(go);
			if (p != null && p.go.inScene && !go.inScene) Engine.MarkInScene(go);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(scl.x / ps.x, scl.y / ps.y, scl.z / ps.z);
			}
			Engine.ActivationChanged(go, wasActive);
		}

		internal void TakePlaceOf(Transform old)
		{
			localPos = old.localPos; localRot = old.localRot; localScl = old.localScl;
			parentT = old.parentT;
			if (parentT != null) parentT.children[parentT.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform c in children) c.parentT = this;
			old.destroyed = true;
		}

		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// "a/b/c" path below this transform, inactive children included
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		internal List<Transform> SelfAndDescendants(bool includeInactive)
		{
			List<Transform> list = new List<Transform>();
			Collect(this, list, includeInactive);
			return list;
		}
		static void Collect(Transform t, List<Transform> list, bool includeInactive)
		{
			if (t.destroyed || (!includeInactive && !t.go.activeSelfFlag)) return;
			list.Add(t);
			foreach (Transform c in t.children.ToArray()) Collect(c, list, includeInactive);
		}
		internal new Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (Transform t in SelfAndDescendants(includeInactive)) list.AddRange(t.go.GetComponents(type));
			return list.ToArray();
		}
		internal new T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
		}

		public void Translate(Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space space) { Translate(new Vector3(x, y, z), space); }
		public void Translate(Vector3 v, Transform relativeTo) { position += relativeTo != null ? relativeTo.rotation * v : v; }
		public void Translate(float x, float y, float z, Transform relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 point, Vector3 up)
		{
			Vector3 d = point - position;
			if (d.sqrMagnitude > 1e-9f) rotation = Quaternion.LookRotation(d, up);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;     // null (next frame), WaitForSeconds time, fixed/end-of-frame marker, Coroutine, AsyncOperation
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }));
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }

		public static void print(object message) { Debug.Log(message); }
	}
}
