// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour and Transform, plain.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Component : Object {
		private GameObject _gameObject;

		internal virtual void Attach(GameObject go) { _gameObject = go; }

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }

		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
		public Collider collider { get { return _gameObject.collider; } }
		public AudioSource audio { get { return _gameObject.audio; } }
		public Camera camera { get { return _gameObject.camera; } }
		public GUIText guiText { get { return _gameObject.GetComponent<GUIText>(); } }
	}

	public class Behaviour : Component {
		private bool _enabled = true;
		internal bool awoken;
		internal bool onEnableCalled;
		internal bool started;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && awoken) {
					if (value) Engine.Enable(this); else Engine.Disable(this);
				}
			}
		}
	}

	/// <summary>
	/// Only StartCoroutine is offered here, unlike Unity's MonoBehaviour, which also has
	/// StopCoroutine, Invoke and other helpers.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return _parent; }
			// World position and rotation are kept across the reparenting, but localScale is left
			// as it was, unlike Unity, which also adjusts the local scale to keep the world scale.
			// For example, a child at local scale 1 moved under a parent scaled 2 is drawn twice
			// as large here.
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				SetParentRaw(value);
				position = pos;
				rotation = rot;
			}
		}

		internal void SetParentRaw(Transform value) {
			if (_parent != null) _parent.children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			_parent = value;
			if (_parent != null) _parent.children.Add(this);
			else Engine.AddRoot(gameObject);
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>Finds a direct child by name, or a descendant by a path of names separated by '/'.</summary>
		public Transform Find(string name) {
			Transform current = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in current.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}
		public Transform FindChild(string name) { return Find(name); }

		internal string GetPath() { return _parent == null ? name : _parent.GetPath() + "/" + name; }

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? q : _parent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = _parent == null ? p : _parent.InverseTransformPoint(p);
			q = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}
		private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal float resumeTime;
		internal bool finished;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute {
		/// <summary>
		/// The menu name is thrown away here, while Unity keeps it for the editor's Add Component
		/// menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}
	public sealed class RangeAttribute : Attribute {
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
