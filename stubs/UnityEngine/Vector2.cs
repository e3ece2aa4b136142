// Stand-in for UnityEngine.Vector2 (Unity 4): 2D vector with Unity's operators, approximate == and Vector3 conversions.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float pX, float pY)
		{
			x = pX;
			y = pY;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public Vector2 normalized
		{
			get
			{
				float mag = magnitude;
				return mag > 1E-05f ? this / mag : zero;
			}
		}

		public static Vector2 Lerp(Vector2 pFrom, Vector2 pTo, float pT)
		{
			pT = Mathf.Clamp01(pT);
			return new Vector2(pFrom.x + (pTo.x - pFrom.x) * pT, pFrom.y + (pTo.y - pFrom.y) * pT);
		}

		public static float Distance(Vector2 pA, Vector2 pB)
		{
			return (pA - pB).magnitude;
		}

		public static float Dot(Vector2 pA, Vector2 pB)
		{
			return pA.x * pB.x + pA.y * pB.y;
		}

		public static Vector2 operator +(Vector2 pA, Vector2 pB)
		{
			return new Vector2(pA.x + pB.x, pA.y + pB.y);
		}

		public static Vector2 operator -(Vector2 pA, Vector2 pB)
		{
			return new Vector2(pA.x - pB.x, pA.y - pB.y);
		}

		public static Vector2 operator -(Vector2 pA)
		{
			return new Vector2(-pA.x, -pA.y);
		}

		public static Vector2 operator *(Vector2 pA, float pD)
		{
			return new Vector2(pA.x * pD, pA.y * pD);
		}

		public static Vector2 operator *(float pD, Vector2 pA)
		{
			return new Vector2(pA.x * pD, pA.y * pD);
		}

		public static Vector2 operator /(Vector2 pA, float pD)
		{
			return new Vector2(pA.x / pD, pA.y / pD);
		}

		public static bool operator ==(Vector2 pA, Vector2 pB)
		{
			return (pA - pB).sqrMagnitude < 9.99999944E-11f;
		}

		public static bool operator !=(Vector2 pA, Vector2 pB)
		{
			return !(pA == pB);
		}

		public static implicit operator Vector2(Vector3 pV)
		{
			return new Vector2(pV.x, pV.y);
		}

		public static implicit operator Vector3(Vector2 pV)
		{
			return new Vector3(pV.x, pV.y, 0f);
		}

		public override bool Equals(object pOther)
		{
			if (!(pOther is Vector2))
			{
				return false;
			}
			Vector2 other = (Vector2)pOther;
			return x.Equals(other.x) && y.Equals(other.y);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() << 2;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}
}
