// Stand-in for the Unity engine: Random (int Range excludes max, float Range includes it; seedable with InitState).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		public static void InitState(int seed) { s_Rng = new System.Random(seed); }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_Rng.Next(min, max);
		}

		public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }

		public static Quaternion rotation
		{
			get
			{
				Quaternion q = new Quaternion(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				return Quaternion.Normalize(q);
			}
		}
	}
}
