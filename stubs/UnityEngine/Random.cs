// Stand-in for the Unity engine's Random (not the real engine).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(System.Environment.TickCount);

		public static int seed
		{
			set { rng = new System.Random(value); }
		}

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
