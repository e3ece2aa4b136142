// Stand-in for UnityEngine.Vector3 (Unity 4): 3D vector with Unity's operators, approximate ==, Lerp and Slerp.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get
			{
				float mag = magnitude;
				return mag > 1E-05f ? this / mag : zero;
			}
		}

		public static float Dot(Vector3 pA, Vector3 pB)
		{
			return pA.x * pB.x + pA.y * pB.y + pA.z * pB.z;
		}

		public static Vector3 Cross(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.y * pB.z - pA.z * pB.y, pA.z * pB.x - pA.x * pB.z, pA.x * pB.y - pA.y * pB.x);
		}

		public static float Distance(Vector3 pA, Vector3 pB)
		{
			return (pA - pB).magnitude;
		}

		public static Vector3 Lerp(Vector3 pFrom, Vector3 pTo, float pT)
		{
			pT = Mathf.Clamp01(pT);
			return new Vector3(pFrom.x + (pTo.x - pFrom.x) * pT, pFrom.y + (pTo.y - pFrom.y) * pT, pFrom.z + (pTo.z - pFrom.z) * pT);
		}

		public static Vector3 Slerp(Vector3 pFrom, Vector3 pTo, float pT)
		{
			pT = Mathf.Clamp01(pT);
			float fromMag = pFrom.magnitude;
			float toMag = pTo.magnitude;
			if (fromMag < 1E-06f || toMag < 1E-06f)
			{
				return Lerp(pFrom, pTo, pT);
			}
			float mag = fromMag + (toMag - fromMag) * pT;
			Vector3 fromDir = pFrom / fromMag;
			Vector3 toDir = pTo / toMag;
			float dot = Mathf.Clamp(Dot(fromDir, toDir), -1f, 1f);
			if (dot > 1f - 1E-06f)
			{
				return Lerp(fromDir, toDir, pT).normalized * mag;
			}
			if (dot < -1f + 1E-06f)
			{
				Vector3 axis = Cross(fromDir, right);
				if (axis.sqrMagnitude < 1E-06f)
				{
					axis = Cross(fromDir, up);
				}
				return Quaternion.AngleAxis(180f * pT, axis.normalized) * fromDir * mag;
			}
			double angle = Math.Acos(dot);
			double sin = Math.Sin(angle);
			float a = (float)(Math.Sin((1.0 - pT) * angle) / sin);
			float b = (float)(Math.Sin(pT * angle) / sin);
			return (fromDir * a + toDir * b) * mag;
		}

		public static Vector3 Scale(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x * pB.x, pA.y * pB.y, pA.z * pB.z);
		}

		public static Vector3 operator +(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
		}

		public static Vector3 operator -(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z);
		}

		public static Vector3 operator -(Vector3 pA)
		{
			return new Vector3(-pA.x, -pA.y, -pA.z);
		}

		/// <summary>
		/// Only vector times float is defined, so a scalar has to go on the right; Unity's Vector3
		/// also has float times vector.
		/// </summary>
		public static Vector3 operator *(Vector3 pA, float pD)
		{
			return new Vector3(pA.x * pD, pA.y * pD, pA.z * pD);
		}

		public static Vector3 operator /(Vector3 pA, float pD)
		{
			return new Vector3(pA.x / pD, pA.y / pD, pA.z / pD);
		}

		public static bool operator ==(Vector3 pA, Vector3 pB)
		{
			return (pA - pB).sqrMagnitude < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 pA, Vector3 pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			if (!(pOther is Vector3))
			{
				return false;
			}
			Vector3 other = (Vector3)pOther;
			return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
}
