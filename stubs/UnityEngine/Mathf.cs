// Stand-in for UnityEngine.Mathf (Unity 4): float maths helpers with Unity's Clamp/Lerp/Repeat/PingPong/Approximately rules.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Infinity = float.PositiveInfinity;
		public static readonly float Epsilon = float.Epsilon;
		public const float Deg2Rad = 0.0174532924f;
		public const float Rad2Deg = 57.29578f;

		public static float Sin(float pF) { return (float)Math.Sin(pF); }
		public static float Cos(float pF) { return (float)Math.Cos(pF); }
		public static float Tan(float pF) { return (float)Math.Tan(pF); }
		public static float Asin(float pF) { return (float)Math.Asin(pF); }
		public static float Acos(float pF) { return (float)Math.Acos(pF); }
		public static float Atan(float pF) { return (float)Math.Atan(pF); }
		public static float Atan2(float pY, float pX) { return (float)Math.Atan2(pY, pX); }
		public static float Sqrt(float pF) { return (float)Math.Sqrt(pF); }
		public static float Abs(float pF) { return Math.Abs(pF); }
		public static int Abs(int pValue) { return Math.Abs(pValue); }
		public static float Pow(float pF, float pP) { return (float)Math.Pow(pF, pP); }
		public static float Exp(float pPower) { return (float)Math.Exp(pPower); }
		public static float Log(float pF) { return (float)Math.Log(pF); }
		public static float Floor(float pF) { return (float)Math.Floor(pF); }
		public static float Ceil(float pF) { return (float)Math.Ceiling(pF); }
		public static float Round(float pF) { return (float)Math.Round(pF); }
		public static int FloorToInt(float pF) { return (int)Math.Floor(pF); }
		public static int CeilToInt(float pF) { return (int)Math.Ceiling(pF); }
		public static int RoundToInt(float pF) { return (int)Math.Round(pF); }
		public static float Sign(float pF) { return pF >= 0f ? 1f : -1f; }

		public static float Min(float pA, float pB) { return pA < pB ? pA : pB; }
		public static int Min(int pA, int pB) { return pA < pB ? pA : pB; }
		public static float Max(float pA, float pB) { return pA > pB ? pA : pB; }
		public static int Max(int pA, int pB) { return pA > pB ? pA : pB; }

		public static float Min(params float[] pValues)
		{
			if (pValues.Length == 0)
			{
				return 0f;
			}
			float result = pValues[0];
			for (int i = 1; i < pValues.Length; i++)
			{
				if (pValues[i] < result)
				{
					result = pValues[i];
				}
			}
			return result;
		}

		public static int Min(params int[] pValues)
		{
			if (pValues.Length == 0)
			{
				return 0;
			}
			int result = pValues[0];
			for (int i = 1; i < pValues.Length; i++)
			{
				if (pValues[i] < result)
				{
					result = pValues[i];
				}
			}
			return result;
		}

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

		public static int Max(params int[] pValues)
		{
			if (pValues.Length == 0)
			{
				return 0;
			}
			int result = pValues[0];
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

		public static int Clamp(int pValue, int pMin, int pMax)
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

		public static float InverseLerp(float pFrom, float pTo, float pValue)
		{
			return pFrom != pTo ? Clamp01((pValue - pFrom) / (pTo - pFrom)) : 0f;
		}

		public static float Repeat(float pT, float pLength)
		{
			return pT - Floor(pT / pLength) * pLength;
		}

		public static float PingPong(float pT, float pLength)
		{
			pT = Repeat(pT, pLength * 2f);
			return pLength - Abs(pT - pLength);
		}

		public static bool Approximately(float pA, float pB)
		{
			return Abs(pB - pA) < Max(1E-06f * Max(Abs(pA), Abs(pB)), Epsilon * 8f);
		}

		public static float MoveTowards(float pCurrent, float pTarget, float pMaxDelta)
		{
			if (Abs(pTarget - pCurrent) <= pMaxDelta)
			{
				return pTarget;
			}
			return pCurrent + Sign(pTarget - pCurrent) * pMaxDelta;
		}
	}
}
