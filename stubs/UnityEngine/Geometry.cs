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

		public static Rect MinMaxRect(float left, float top, float right, float bottom) {
			return new Rect(left, top, right - left, bottom - top);
		}

		public float x { get { return m_X; } set { m_X = value; } }
		public float y { get { return m_Y; } set { m_Y = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		// Setting a side moves only that side.
		public float xMin { get { return m_X; } set { float max = xMax; m_X = value; m_Width = max - value; } }
		public float yMin { get { return m_Y; } set { float max = yMax; m_Y = value; m_Height = max - value; } }
		public float xMax { get { return m_X + m_Width; } set { m_Width = value - m_X; } }
		public float yMax { get { return m_Y + m_Height; } set { m_Height = value - m_Y; } }

		public Vector2 center {
			get { return new Vector2(m_X + m_Width / 2f, m_Y + m_Height / 2f); }
			set {
				m_X = value.x - m_Width / 2f;
				m_Y = value.y - m_Height / 2f;
			}
		}

		public void Set(float left, float top, float width, float height) {
			this = new Rect(left, top, width, height);
		}

		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point) { return Contains(new Vector2(point.x, point.y)); }

		public bool Overlaps(Rect other) {
			return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
		}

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

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max) {
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		public bool Contains(Vector3 point) {
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }

		public void Encapsulate(Bounds bounds) {
			Encapsulate(bounds.min);
			Encapsulate(bounds.max);
		}

		public void Expand(float amount) { m_Extents += new Vector3(amount, amount, amount) * 0.5f; }
		public void Expand(Vector3 amount) { m_Extents += amount * 0.5f; }

		public bool Intersects(Bounds bounds) {
			Vector3 aMin = min, aMax = max, bMin = bounds.min, bMax = bounds.max;
			return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
		}

		public bool IntersectRay(Ray ray) {
			float distance;
			return IntersectRay(ray, out distance);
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

		public static bool operator ==(Bounds a, Bounds b) { return a.m_Center == b.m_Center && a.m_Extents == b.m_Extents; }
		public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }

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

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform;

		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct LayerMask {
		int m_Mask;

		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal) {
			LayerMask m;
			m.m_Mask = intVal;
			return m;
		}

		public static string LayerToName(int layer) {
			if (layer < 0 || layer >= s_Names.Length) return "";
			return s_Names[layer];
		}

		public static int NameToLayer(string layerName) {
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(s_Names, layerName);
		}

		public static int GetMask(params string[] layerNames) {
			int mask = 0;
			foreach (string name in layerNames) {
				int layer = NameToLayer(name);
				if (layer >= 0) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
