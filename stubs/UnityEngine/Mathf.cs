// Stand-in for UnityEngine.Mathf (Unity 4): float maths helpers with Unity's Clamp, Lerp and Repeat rules.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = 0.0174532924f;

		public static float Sin(float pF) { return (float)Math.Sin(pF); }
		public static float Tan(float pF) { return (float)Math.Tan(pF); }
		public static float Sqrt(float pF) { return (float)Math.Sqrt(pF); }
		public static float Abs(float pF) { return Math.Abs(pF); }
		public static float Floor(float pF) { return (float)Math.Floor(pF); }

		public static float Min(float pA, float pB) { return pA < pB ? pA : pB; }
		public static int Min(int pA, int pB) { return pA < pB ? pA : pB; }
		public static float Max(float pA, float pB) { return pA > pB ? pA : pB; }
		public static int Max(int pA, int pB) { return pA > pB ? pA : pB; }

		public static float Max(params float[] pValues)
		{
			if (pValues.Length == 0)
			{
				return 0f;
			}
			float result = pValues[0];
			for (int i = 1; i < pValues.Length; i++)
			{
				if (pValues[i] > result)
				{
					result = pValues[i];
				}
			}
			return result;
		}

		public static float Clamp(float pValue, float pMin, float pMax)
		{
			if (pValue < pMin)
			{
				return pMin;
			}
			return pValue > pMax ? pMax : pValue;
		}

		public static float Clamp01(float pValue)
		{
			return Clamp(pValue, 0f, 1f);
		}

		public static float Lerp(float pFrom, float pTo, float pT)
		{
			return pFrom + (pTo - pFrom) * Clamp01(pT);
		}

		public static float Repeat(float pT, float pLength)
		{
			return pT - Floor(pT / pLength) * pLength;
		}
	}
}
