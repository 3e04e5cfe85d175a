// Stand-in for the Unity engine type Random.
namespace UnityEngine {
	public static class Random {
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed {
			set {
				s_Seed = value;
				s_Rng = new System.Random(value);
			}
		}

		// min included, max excluded; min when the two are equal.
		public static int Range(int min, int max) {
			if (min == max) return min;
			if (min < max) return (int)(min + (long)(s_Rng.NextDouble() * ((long)max - min)));
			return (int)(min - (long)(s_Rng.NextDouble() * ((long)min - max)));
		}
	}
}
