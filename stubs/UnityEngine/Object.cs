// Stand-in for the Unity engine's Object and GameObject: the scene's object hierarchy, plain.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		private string _name = "";
		internal bool destroyed;
		internal bool pendingDestroy;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// Gives the short type name, as in "Cube (GameObject)"; Unity writes the type with its
		/// namespace, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> result = new List<Object>();
			foreach (GameObject go in Engine.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) result.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) result.Add(c);
			}
			return result.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		private Transform _transform;

		/// <summary>
		/// Any string is accepted here, and FindGameObjectsWithTag with an unknown tag just gives
		/// an empty array; Unity throws when a tag that is not defined in the project is set or
		/// searched for.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types) {
			this.name = name;
			_transform = new Transform();
			_transform.Attach(this);
			components.Add(_transform);
			Engine.AddRoot(this);
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get { return activeSelfFlag && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (!was && now) Engine.Awaken(this);
			else if (was && !now) Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				RequireComponent req = (RequireComponent)a;
				foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 }) {
					if (t != null && GetComponent(t) == null) AddComponent(t);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (activeInHierarchy) Engine.Awaken(this);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		private static void Collect<T>(GameObject go, bool includeInactive, List<T> list) {
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (!c.destroyed && c is T t) list.Add(t);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour mb && !mb.destroyed) received |= Engine.Call(mb, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Finds an active object by name, or by a path of names separated by '/'.</summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				if (name.Contains("/")) {
					if (("/" + go.transform.GetPath()).EndsWith("/" + name.TrimStart('/'))) return go;
				} else if (go.name == name) {
					return go;
				}
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.AllObjects()) if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}
}
