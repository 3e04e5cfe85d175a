// Stand-in for the Unity engine type Random.
namespace UnityEngine {
	public static class Random {
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed {
			get { return s_Seed; }
			set {
				s_Seed = value;
				s_Rng = new System.Random(value);
			}
		}

		// 0..1, both ends included.
		public static float value { get { return (float)(s_Rng.Next(0x1000000 + 1) / (double)0x1000000); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min included, max excluded; min when the two are equal.
		public static int Range(int min, int max) {
			if (min == max) return min;
			if (min < max) return (int)(min + (long)(s_Rng.NextDouble() * ((long)max - min)));
			return (int)(min - (long)(s_Rng.NextDouble() * ((long)min - max)));
		}

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector2 insideUnitCircle {
			get {
				while (true) {
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector3 onUnitSphere {
			get {
				while (true) {
					Vector3 v = insideUnitSphere;
					float sqr = v.sqrMagnitude;
					if (sqr > 1e-4f) return v / Mathf.Sqrt(sqr);
				}
			}
		}
	}
}
