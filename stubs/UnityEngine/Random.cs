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
	}
}
