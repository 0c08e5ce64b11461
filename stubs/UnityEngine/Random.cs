// Stands in for Unity's UnityEngine.Random. Seeded from the PUMPKIN_SEED setting when it is set.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random rng = new System.Random();

		static Random()
		{
			Reseed();
		}

		// Player hook: start the sequence again from PUMPKIN_SEED (when set), e.g. at a scene reset.
		public static void Reseed()
		{
			string seed = System.Environment.GetEnvironmentVariable("PUMPKIN_SEED");
			if (!string.IsNullOrEmpty(seed))
			{
				rng = new System.Random(int.Parse(seed, System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		// min and max both inclusive, as Unity's
		public static float Range(float min, float max)
		{
			float t = rng.Next(0x1000001) / (float)0x1000000;
			return min + (max - min) * t;
		}

		// max exclusive; min when they are equal; (max, min] when max < min, as Unity's
		public static int Range(int min, int max)
		{
			if (max > min) return (int)rng.NextInt64(min, max);
			if (max < min) return (int)rng.NextInt64(max + 1L, min + 1L);
			return min;
		}
	}
}
