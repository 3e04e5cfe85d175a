// Stand-in for the Unity engine types Rect, Bounds, Ray, RaycastHit and LayerMask.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Rect {
		float m_X;
		float m_Y;
		float m_Width;
		float m_Height;

		public Rect(float left, float top, float width, float height) {
			m_X = left;
			m_Y = top;
			m_Width = width;
			m_Height = height;
		}

		/// <summary>
		/// These are read-only here, unlike Unity's Rect, whose x, y, width and height can be
		/// assigned.
		/// </summary>
		public float x { get { return m_X; } }
		public float y { get { return m_Y; } }
		public float width { get { return m_Width; } }
		public float height { get { return m_Height; } }

		public static bool operator ==(Rect a, Rect b) {
			return a.m_X == b.m_X && a.m_Y == b.m_Y && a.m_Width == b.m_Width && a.m_Height == b.m_Height;
		}

		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public override bool Equals(object other) { return other is Rect && this == (Rect)other; }

		public override int GetHashCode() {
			return m_X.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_Y.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1);
		}

		public override string ToString() {
			CultureInfo c = CultureInfo.InvariantCulture;
			return "(x:" + m_X.ToString("F2", c) + ", y:" + m_Y.ToString("F2", c) + ", width:" + m_Width.ToString("F2", c) + ", height:" + m_Height.ToString("F2", c) + ")";
		}
	}

	public struct Bounds {
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size) {
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } }
		public Vector3 extents { get { return m_Extents; } }
		public Vector3 size { get { return m_Extents * 2f; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public void SetMinMax(Vector3 min, Vector3 max) {
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		public bool Contains(Vector3 point) {
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }

		public bool Intersects(Bounds bounds) {
			Vector3 aMin = min, aMax = max, bMin = bounds.min, bMax = bounds.max;
			return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
		}

		// Slab method; distance is where the ray enters the box (negative when it starts inside).
		public bool IntersectRay(Ray ray, out float distance) {
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			Vector3 lo = min, hi = max, o = ray.origin, d = ray.direction;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-12f) {
					if (o[i] < lo[i] || o[i] > hi[i]) {
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) {
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				tMin = Mathf.Max(tMin, t1);
				tMax = Mathf.Min(tMax, t2);
			}
			if (tMax < 0f || tMin > tMax) {
				distance = 0f;
				return false;
			}
			distance = tMin;
			return true;
		}

		public override bool Equals(object other) {
			if (!(other is Bounds)) return false;
			Bounds b = (Bounds)other;
			return m_Center.Equals(b.m_Center) && m_Extents.Equals(b.m_Extents);
		}

		public override int GetHashCode() { return m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2); }

		public override string ToString() {
			return "Center: " + m_Center + ", Extents: " + m_Extents;
		}
	}

	public struct Ray {
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction) {
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		/// <summary>
		/// Here transform is a stored field that nothing ties to collider. Unity instead derives it
		/// from the hit collider or its rigidbody.
		/// </summary>
		public Transform transform;
	}

	public struct LayerMask {
		int m_Mask;

		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal) {
			LayerMask m;
			m.m_Mask = intVal;
			return m;
		}
	}
}
