// Stand-in for Unity's UnityEngine.Random (engine not available here): a seeded pseudo-random source.
namespace UnityEngine
{
	public static class Random
	{
		static int _seed = System.Environment.TickCount;
		static System.Random _random = new System.Random(_seed);

		public static int seed { get { return _seed; } set { _seed = value; _random = new System.Random(value); } }
		// Max is inclusive for floats and exclusive for ints, as in Unity.
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
	}
}
