// Stand-in for UnityEngine.Random (Unity 4): Range (int max exclusive, float inclusive) and value, from one System.Random.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static float value
		{
			get { return _random.Next(0, 16777217) / 16777216f; }
		}

		public static int Range(int pMin, int pMax)
		{
			return pMin < pMax ? _random.Next(pMin, pMax) : pMin;
		}

		public static float Range(float pMin, float pMax)
		{
			return pMin + (pMax - pMin) * value;
		}
	}
}
