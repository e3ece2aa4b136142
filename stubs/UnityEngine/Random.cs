// Stand-in for UnityEngine.Random (Unity 4): Range over ints (max exclusive), from one System.Random.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static int Range(int pMin, int pMax)
		{
			return pMin < pMax ? _random.Next(pMin, pMax) : pMin;
		}
	}
}
