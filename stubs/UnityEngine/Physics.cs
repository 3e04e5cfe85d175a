// Stand-in for the Unity engine's physics: rigidbodies integrated each fixed step (gravity, forces,
// drag, velocity, angular velocity; no collisions), colliders as bounds, raycasts and triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody : Component {
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public float maxAngularVelocity = 7f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		private Vector3 _inertiaTensor = Vector3.zero;
		private Vector3 _force, _torque;

		/// <summary>Set by the game, or else a box of the object's collider bounds and mass.</summary>
		public Vector3 inertiaTensor {
			get {
				if (_inertiaTensor != Vector3.zero) return _inertiaTensor;
				Vector3 s = Vector3.one;
				Collider c = collider;
				if (c != null) s = Vector3.Max(c.bounds.size, Vector3.one * 0.1f);
				return new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12f);
			}
			set { _inertiaTensor = value; }
		}

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }

		public void AddForce(Vector3 force, ForceMode mode) {
			switch (mode) {
			case ForceMode.Force: _force += force; break;
			case ForceMode.Acceleration: _force += force * mass; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			case ForceMode.VelocityChange: velocity += force; break;
			}
		}
		public void AddTorque(Vector3 torque, ForceMode mode) {
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) {
				_torque += mode == ForceMode.Force ? torque : torque * mass;
			} else {
				angularVelocity += mode == ForceMode.Impulse ? ApplyInverseInertia(torque) : torque;
			}
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) {
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}
		/// <summary>Pushes away from the explosion, falling off linearly to zero at the radius; the
		/// upwards modifier moves the explosion's centre down.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode) {
			Vector3 from = position - Vector3.up * upwardsModifier;
			Vector3 dir = worldCenterOfMass - from;
			float distance = Vector3.Distance(worldCenterOfMass, position);
			if (radius > 0f && distance > radius) return;
			float falloff = radius > 0f ? 1f - distance / radius : 1f;
			AddForce((dir.sqrMagnitude > 0f ? dir.normalized : Vector3.up) * force * falloff, mode);
		}
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier) {
			AddExplosionForce(force, position, radius, upwardsModifier, ForceMode.Force);
		}
		public void AddExplosionForce(float force, Vector3 position, float radius) { AddExplosionForce(force, position, radius, 0f); }

		public Vector3 GetPointVelocity(Vector3 worldPoint) {
			return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
		}

		private Vector3 ApplyInverseInertia(Vector3 worldTorque) {
			Quaternion frame = transform.rotation * inertiaTensorRotation;
			Vector3 local = Quaternion.Inverse(frame) * worldTorque;
			Vector3 i = inertiaTensor;
			local = new Vector3(i.x > 0f ? local.x / i.x : 0f, i.y > 0f ? local.y / i.y : 0f, i.z > 0f ? local.z / i.z : 0f);
			return frame * local;
		}

		internal void Integrate(float dt) {
			if (isKinematic) {
				_force = _torque = Vector3.zero;
				return;
			}
			if (useGravity) velocity += Physics.gravity * dt;
			velocity += _force / mass * dt;
			if (!freezeRotation) angularVelocity += ApplyInverseInertia(_torque) * dt;
			else angularVelocity = Vector3.zero;
			velocity *= Math.Max(0f, 1f - drag * dt);
			angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			_force = _torque = Vector3.zero;
			Vector3 com = worldCenterOfMass;
			Vector3 pivotOffset = transform.position - com;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f) {
				Quaternion q = Quaternion.AngleAxis(angle, angularVelocity);
				transform.rotation = q * transform.rotation;
				pivotOffset = q * pivotOffset;
			}
			transform.position = com + velocity * dt + pivotOffset;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		/// <summary>The world axis-aligned box of the shape.</summary>
		public Bounds bounds { get { return WorldBox(LocalCenter(), LocalSize()); } }
		/// <summary>
		/// A collider that is not a BoxCollider is taken as a unit cube at the object's origin;
		/// Unity uses the collider's real shape.
		/// </summary>
		internal virtual Vector3 LocalCenter() { return Vector3.zero; }
		internal virtual Vector3 LocalSize() { return Vector3.one; }

		private Bounds WorldBox(Vector3 center, Vector3 size) {
			Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++) {
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
			}
			return b;
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			Bounds b = bounds;
			// The ray is tested against the world axis-aligned bounds, not the shape, so a rotated
			// box is hit on its enclosing box and the normal always lies along a world axis; Unity
			// tests the real shape and gives its surface normal.
			if (b.Contains(ray.origin) || !b.IntersectRay(ray, out float d) || d > distance) return false;
			hit.point = ray.GetPoint(d);
			hit.distance = d;
			hit.collider = this;
			hit.transform = transform;
			Vector3 local = hit.point - b.center;
			Vector3 n = new Vector3(local.x / Math.Max(b.extents.x, 1e-6f), local.y / Math.Max(b.extents.y, 1e-6f), local.z / Math.Max(b.extents.z, 1e-6f));
			if (Math.Abs(n.x) >= Math.Abs(n.y) && Math.Abs(n.x) >= Math.Abs(n.z)) hit.normal = new Vector3(Math.Sign(n.x), 0, 0);
			else if (Math.Abs(n.y) >= Math.Abs(n.z)) hit.normal = new Vector3(0, Math.Sign(n.y), 0);
			else hit.normal = new Vector3(0, 0, Math.Sign(n.z));
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter() { return center; }
		internal override Vector3 LocalSize() { return size; }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		private static readonly HashSet<KeyValuePair<Collider, Collider>> _touching = new HashSet<KeyValuePair<Collider, Collider>>();

		private static List<Collider> Colliders() {
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
			}
			return list;
		}

		/// <summary>Every hit along the ray within the distance, on the masked layers, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			List<RaycastHit> hits = new List<RaycastHit>();
			Ray ray = new Ray(origin, direction);
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Raycast(ray, out RaycastHit hit, distance)) hits.Add(hit);
			}
			// Unity gives RaycastAll hits in no set order; here they are sorted nearest first, so
			// Raycast can take the first.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		internal static void Reset() { _touching.Clear(); }

		/// <summary>One fixed step: integrate every body, then send trigger enter and exit messages.</summary>
		internal static void Step(float dt) {
			foreach (GameObject go in Engine.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null) body.Integrate(dt);
			}
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in all) {
				if (!trigger.isTrigger) continue;
				Bounds tb = trigger.bounds;
				foreach (Collider other in all) {
					// Only pairs where the other collider has a rigidbody that is not the
					// trigger's own are found, and only world bounds are compared; Unity also
					// reports a trigger with a rigidbody touching a static collider, and tests the
					// real shapes.
					if (other == trigger || other.attachedRigidbody == null || other.attachedRigidbody == trigger.attachedRigidbody) continue;
					if (tb.Intersects(other.bounds)) now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
				}
			}
			// Only enter and exit messages are sent; Unity also sends OnTriggerStay each step
			// while a pair stays in contact.
			foreach (var pair in now) {
				if (!_touching.Contains(pair)) SendTrigger("OnTriggerEnter", pair);
			}
			foreach (var pair in _touching) {
				if (!now.Contains(pair) && pair.Key && pair.Value) SendTrigger("OnTriggerExit", pair);
			}
			_touching.Clear();
			_touching.UnionWith(now);
		}

		private static void SendTrigger(string message, KeyValuePair<Collider, Collider> pair) {
			pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
			GameObject other = pair.Value.attachedRigidbody.gameObject;
			other.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
		}
	}
}
