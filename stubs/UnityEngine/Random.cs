// Engine stand-in: Random, the engine's random numbers (one shared System.Random).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random sRandom = new System.Random();

		// In [0, 1], both ends included.
		public static float value { get { return (float)(sRandom.Next(0x1000001) / (double)0x1000000); } }

		// minInclusive .. maxExclusive; min when the range is empty, like the engine.
		public static int Range(int min, int max)
		{
			if (max <= min) return max < min ? max + 1 + sRandom.Next(min - max) : min;
			return sRandom.Next(min, max);
		}

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
