// Stand-in for the Unity engine's player loop, lifecycle messages, coroutines, Instantiate/Destroy,
// scene loading and Time: the loop the host drives one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Time {
		internal static double timeD, fixedTimeD, realD;
		internal static bool inFixedStep;
		private static float _timeScale = 1f;

		public static float fixedTime { get { return (float)fixedTimeD; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : Engine.frameTime * _timeScale; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0f, value); } }
		public static float realtimeSinceStartup { get { return (float)realD; } }
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// The engine loop. The host registers scene builders, loads a scene and calls Frame or Run;
	/// tests call Reset between cases.
	/// </summary>
	public static class Engine {
		/// <summary>Unscaled length of one frame: one fixed step per frame at a time scale of 1.</summary>
		public static float frameTime = 0.02f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly Dictionary<int, KeyValuePair<string, Action>> _scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, double>> _destroyQueue = new List<KeyValuePair<Object, double>>();
		private static readonly List<KeyValuePair<int, bool>> _loadQueue = new List<KeyValuePair<int, bool>>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static int _building;

		/// <summary>Clears the scene, time, input and queued work; registered scenes and prefabs stay.</summary>
		public static void Reset() {
			roots.Clear();
			_coroutines.Clear();
			_destroyQueue.Clear();
			_loadQueue.Clear();
			_building = 0;
			errors.Clear();
			Physics.Reset();
			Time.timeD = Time.fixedTimeD = Time.realD = 0;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Application.loadedLevel = 0;
			Input.Clear();
		}

		public static void RegisterScene(int index, string name, Action builder) {
			_scenes[index] = new KeyValuePair<string, Action>(name, builder);
		}

		internal static void QueueLoad(int index, bool additive) { _loadQueue.Add(new KeyValuePair<int, bool>(index, additive)); }

		/// <summary>Loads a scene now: the non-additive load destroys every object not kept on load first.</summary>
		public static void LoadScene(int index, bool additive) {
			if (!_scenes.ContainsKey(index)) throw new ArgumentException("Scene " + index + " is not registered");
			if (!additive) {
				foreach (GameObject go in roots.ToArray()) if (!go.keepOnLoad) DestroyNow(go);
				Application.loadedLevel = index;
				Application.loadedLevelName = _scenes[index].Key;
			}
			Build(_scenes[index].Value);
		}

		/// <summary>
		/// Runs a builder as a scene load does: the objects it creates get no messages until it
		/// returns, then every Awake, then every OnEnable; Start comes before their first Update.
		/// </summary>
		public static void Build(Action builder) {
			_building++;
			try {
				builder();
			} finally {
				_building--;
			}
			if (_building == 0) Awaken(roots.ToArray());
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds) {
			int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>
		/// Each frame advances real time by exactly frameTime and game time by frameTime times
		/// timeScale, unlike Unity, which measures each frame's length. The fixed-step loop then
		/// runs as many steps as the scaled time allows. With the defaults of 0.02 and timeScale 1
		/// that is one FixedUpdate per frame; with timeScale 2 it is two, and with 0 it is none.
		/// </summary>
		public static void Frame() {
			Time.frameCount++;
			Time.realD += frameTime;
			Time.timeD += frameTime * Time.timeScale;
			CallStarts();
			while (Time.timeScale > 0f && Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-6) {
				Time.fixedTimeD += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try {
					Broadcast("FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
					Resume(c => c.waitingFor is WaitForFixedUpdate);
				} finally {
					Time.inFixedStep = false;
				}
			}
			CallStarts();
			Broadcast("Update");
			Resume(c => c.waitingFor == null || (c.waitingFor is WaitForSeconds && Time.timeD + 1e-6 >= c.resumeTime)
				|| (c.waitingFor is Coroutine inner && inner.finished));
			Broadcast("LateUpdate");
			Resume(c => c.waitingFor is WaitForEndOfFrame);
			for (int i = 0; i < _destroyQueue.Count; i++) {
				if (_destroyQueue[i].Value <= Time.timeD + 1e-6) {
					Object o = _destroyQueue[i].Key;
					_destroyQueue.RemoveAt(i--);
					DestroyNow(o);
				}
			}
			var loads = _loadQueue.ToArray();
			_loadQueue.Clear();
			foreach (var load in loads) LoadScene(load.Key, load.Value);
			Input.EndFrame();
		}

		// ---- the scene ----

		internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		/// <summary>Every object of the scene, depth first, roots in creation order.</summary>
		public static List<GameObject> AllObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray()) AddTree(go.transform, list);
			return list;
		}
		private static void AddTree(Transform t, List<GameObject> list) {
			list.Add(t.gameObject);
			foreach (Transform c in t.children.ToArray()) AddTree(c, list);
		}

		private static List<MonoBehaviour> Behaviours(GameObject root, bool activeOnly) {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			List<GameObject> objs = new List<GameObject>();
			AddTree(root.transform, objs);
			foreach (GameObject go in objs) {
				if (activeOnly && !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			}
			return list;
		}

		private static List<MonoBehaviour> LiveBehaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in roots.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in Behaviours(go, true)) if (mb.enabled && mb.awoken) list.Add(mb);
			}
			return list;
		}

		// ---- lifecycle ----

		/// <summary>Newly active hierarchies: every Awake first, then every OnEnable.</summary>
		internal static void Awaken(params GameObject[] objects) {
			if (_building > 0) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				if (go != null && go.activeInHierarchy && !go.isAsset) list.AddRange(Behaviours(go, true));
			}
			foreach (MonoBehaviour mb in list) {
				if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) {
					mb.awoken = true;
					Call(mb, "Awake", null);
				}
			}
			// Every Awake in the list runs before any OnEnable, unlike Unity, where each script's
			// OnEnable follows its own Awake before the next script wakes. A script reading
			// another's OnEnable state in Awake sees a different order here.
			foreach (MonoBehaviour mb in list) {
				if (mb.awoken && mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
			}
		}

		internal static void Deactivate(GameObject go) {
			foreach (MonoBehaviour mb in Behaviours(go, false)) {
				_coroutines.RemoveAll(c => c.owner == mb);
				if (mb.onEnableCalled) Disable(mb);
			}
		}

		internal static void Enable(Behaviour b) {
			b.onEnableCalled = true;
			if (b is MonoBehaviour mb) Call(mb, "OnEnable", null);
		}

		internal static void Disable(Behaviour b) {
			b.onEnableCalled = false;
			if (b is MonoBehaviour mb) Call(mb, "OnDisable", null);
		}

		private static void CallStarts() {
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (mb.started || mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				object result = Invoke(mb, "Start", null);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
		}

		private static void Broadcast(string message) {
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy || !mb.started) continue;
				Call(mb, message, null);
			}
		}

		/// <summary>Sends a message (such as OnApplicationPause) to every live behaviour.</summary>
		public static void SendToAll(string message, object value) {
			foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, message, value);
		}

		private static MethodInfo Find(Type type, string name, bool withArg) {
			string key = type.FullName + ":" + name + ":" + withArg;
			if (_methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == (withArg ? 1 : 0)) { found = m; break; }
				}
			}
			_methods[key] = found;
			return found;
		}

		/// <summary>Calls the named method with or without the value, as a message; false when there is none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value) {
			MethodInfo m = Find(mb.GetType(), name, true) ?? Find(mb.GetType(), name, false);
			if (m == null) return false;
			object result = InvokeMethod(mb, m, value);
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
			return true;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value) {
			MethodInfo m = Find(mb.GetType(), name, value != null) ?? Find(mb.GetType(), name, false);
			return m == null ? null : InvokeMethod(mb, m, value);
		}

		/// <summary>Exceptions thrown by scripts: each is logged and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		private static void Report(Exception e) {
			errors.Add(e);
			Debug.LogException(e);
		}

		private static object InvokeMethod(MonoBehaviour mb, MethodInfo m, object value) {
			try {
				return m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { value } : null);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
				return null;
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			_coroutines.Add(c);
			Step(c);
			return c;
		}

		private static void Step(Coroutine c) {
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				more = false;
				Report(e);
			}
			if (!more) {
				c.finished = true;
				_coroutines.Remove(c);
				return;
			}
			c.waitingFor = c.routine.Current;
			if (c.waitingFor is WaitForSeconds w) c.resumeTime = (float)(Time.timeD + w.seconds);
		}

		private static void Resume(Predicate<Coroutine> ready) {
			foreach (Coroutine c in _coroutines.ToArray()) {
				if (c.finished || !_coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) continue;
				if (ready(c)) {
					if (c.waitingFor is WaitForSeconds w) c.resumeTime = float.MaxValue;
					Step(c);
				}
			}
		}

		// ---- Instantiate and Destroy ----

		internal static Object Instantiate(Object original) { return Instantiate(original, true); }

		internal static Object Instantiate(Object original, bool awaken) {
			GameObject source = original is Component sc ? sc.gameObject : original as GameObject;
			// Only GameObjects and Components can be copied here, while Unity also instantiates
			// other objects such as materials, which throw here.
			if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			_building++;
			GameObject copy;
			try {
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in map) {
					if (pair.Value is Component comp && !(comp is Transform)) CopyFields(pair.Key, comp, map);
				}
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
			} finally {
				_building--;
			}
			if (awaken) Awaken(copy);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			if (parent != null) copy.transform.SetParentRaw(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.Attach(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Copies the serialized fields (public or [SerializeField]) as Unity does; others keep their initial values.</summary>
		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth) {
			if (value == null || depth > 8) return value;
			if (value is Object uo) return map.TryGetValue(uo, out Object mapped) ? mapped : value;
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string) return value;
			if (value is Array array) {
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			// A field of a class type that is not marked serializable is shared by reference with
			// the copy, unlike Unity, which does not serialize such a field, so the clone keeps
			// its own initial value.
			if (type.IsValueType || !type.IsSerializable) return value;
			object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!f.IsInitOnly) f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
			}
			return clone;
		}

		internal static void Destroy(Object obj, float delay) {
			if (obj == null || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
		}

		internal static void DestroyNow(Object obj) {
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go) {
				if (go.activeInHierarchy) Deactivate(go);
				foreach (MonoBehaviour mb in Behaviours(go, false)) if (mb.awoken) Call(mb, "OnDestroy", null);
				foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			} else if (obj is Component comp) {
				// Destroying a Transform silently does nothing here, while Unity logs an error
				// that a transform cannot be destroyed.
				if (comp is Transform) return;
				if (comp is MonoBehaviour mb) {
					_coroutines.RemoveAll(c => c.owner == mb);
					if (mb.onEnableCalled) Disable(mb);
					if (mb.awoken) Call(mb, "OnDestroy", null);
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			} else {
				obj.destroyed = true;
			}
		}
	}
}
