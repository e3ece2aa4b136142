// Stand-in for UnityEngine.Quaternion (Unity 4): rotations with Unity's Euler order (Z, then X, then Y), LookRotation, Lerp and approximate ==.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float pX, float pY, float pZ, float pW)
		{
			x = pX;
			y = pY;
			z = pZ;
			w = pW;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>
		/// This has a getter only; Unity's eulerAngles can also be set.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				double m12 = 2.0 * ((double)y * z - (double)w * x);
				double m02 = 2.0 * ((double)x * z + (double)w * y);
				double m22 = 1.0 - 2.0 * ((double)x * x + (double)y * y);
				double m10 = 2.0 * ((double)x * y + (double)w * z);
				double m11 = 1.0 - 2.0 * ((double)x * x + (double)z * z);
				double m00 = 1.0 - 2.0 * ((double)y * y + (double)z * z);
				double m20 = 2.0 * ((double)x * z - (double)w * y);
				double cosX = Math.Sqrt(m02 * m02 + m22 * m22);
				double ex = Math.Atan2(-m12, cosX);
				double ey;
				double ez;
				if (cosX > 1E-06)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					ey = Math.Atan2(-m20, m00);
					ez = 0.0;
				}
				return new Vector3(WrapDegrees(ex), WrapDegrees(ey), WrapDegrees(ez));
			}
		}

		private static float WrapDegrees(double pRadians)
		{
			double degrees = pRadians * 180.0 / Math.PI;
			degrees -= Math.Floor(degrees / 360.0) * 360.0;
			float result = (float)degrees;
			return result >= 360f ? 0f : result;
		}

		public static Quaternion Euler(float pX, float pY, float pZ)
		{
			return AngleAxis(pY, Vector3.up) * AngleAxis(pX, Vector3.right) * AngleAxis(pZ, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 pEuler)
		{
			return Euler(pEuler.x, pEuler.y, pEuler.z);
		}

		public static Quaternion AngleAxis(float pAngle, Vector3 pAxis)
		{
			Vector3 axis = pAxis.normalized;
			if (axis == Vector3.zero)
			{
				return identity;
			}
			double half = pAngle * Math.PI / 360.0;
			float sin = (float)Math.Sin(half);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos(half));
		}

		/// <summary>
		/// pUp has no default here, whereas Unity also allows LookRotation(forward) with
		/// Vector3.up. A zero forward gives identity here without the message Unity logs.
		/// </summary>
		public static Quaternion LookRotation(Vector3 pForward, Vector3 pUp)
		{
			Vector3 forward = pForward.normalized;
			if (forward == Vector3.zero)
			{
				return identity;
			}
			Vector3 right = Vector3.Cross(pUp, forward).normalized;
			if (right == Vector3.zero)
			{
				return FromTo(Vector3.forward, forward);
			}
			Vector3 up = Vector3.Cross(forward, right);
			float m00 = right.x, m01 = up.x, m02 = forward.x;
			float m10 = right.y, m11 = up.y, m12 = forward.y;
			float m20 = right.z, m21 = up.z, m22 = forward.z;
			float trace = m00 + m11 + m22;
			float s;
			if (trace > 0f)
			{
				s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4f);
			}
			if (m00 > m11 && m00 > m22)
			{
				s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				return new Quaternion(s / 4f, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			if (m11 > m22)
			{
				s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				return new Quaternion((m01 + m10) / s, s / 4f, (m12 + m21) / s, (m02 - m20) / s);
			}
			s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
			return new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4f, (m10 - m01) / s);
		}

		private static Quaternion FromTo(Vector3 pFrom, Vector3 pTo)
		{
			float dot = Vector3.Dot(pFrom, pTo);
			if (dot < -0.999999f)
			{
				return new Quaternion(0f, 1f, 0f, 0f);
			}
			Vector3 axis = Vector3.Cross(pFrom, pTo);
			return Normalize(new Quaternion(axis.x, axis.y, axis.z, 1f + dot));
		}

		private static Quaternion Normalize(Quaternion pQ)
		{
			float mag = (float)Math.Sqrt(Dot(pQ, pQ));
			return new Quaternion(pQ.x / mag, pQ.y / mag, pQ.z / mag, pQ.w / mag);
		}

		public static Quaternion Inverse(Quaternion pRotation)
		{
			return new Quaternion(-pRotation.x, -pRotation.y, -pRotation.z, pRotation.w);
		}

		public static float Dot(Quaternion pA, Quaternion pB)
		{
			return pA.x * pB.x + pA.y * pB.y + pA.z * pB.z + pA.w * pB.w;
		}

		public static Quaternion Lerp(Quaternion pFrom, Quaternion pTo, float pT)
		{
			pT = Mathf.Clamp01(pT);
			if (Dot(pFrom, pTo) < 0f)
			{
				pTo = new Quaternion(-pTo.x, -pTo.y, -pTo.z, -pTo.w);
			}
			return Normalize(new Quaternion(pFrom.x + (pTo.x - pFrom.x) * pT, pFrom.y + (pTo.y - pFrom.y) * pT, pFrom.z + (pTo.z - pFrom.z) * pT, pFrom.w + (pTo.w - pFrom.w) * pT));
		}

		public static Quaternion operator *(Quaternion pA, Quaternion pB)
		{
			return new Quaternion(
				pA.w * pB.x + pA.x * pB.w + pA.y * pB.z - pA.z * pB.y,
				pA.w * pB.y + pA.y * pB.w + pA.z * pB.x - pA.x * pB.z,
				pA.w * pB.z + pA.z * pB.w + pA.x * pB.y - pA.y * pB.x,
				pA.w * pB.w - pA.x * pB.x - pA.y * pB.y - pA.z * pB.z);
		}

		public static Vector3 operator *(Quaternion pRotation, Vector3 pPoint)
		{
			Vector3 q = new Vector3(pRotation.x, pRotation.y, pRotation.z);
			Vector3 t = Vector3.Cross(q, pPoint) * 2f;
			return pPoint + t * pRotation.w + Vector3.Cross(q, t);
		}

		public static bool operator ==(Quaternion pA, Quaternion pB)
		{
			return Dot(pA, pB) > 0.999999f;
		}

		public static bool operator !=(Quaternion pA, Quaternion pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			if (!(pOther is Quaternion))
			{
				return false;
			}
			Quaternion other = (Quaternion)pOther;
			return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2 ^ w.GetHashCode() >> 1;
		}
	}
}
