// Stand-in for UnityEngine.Color (Unity 4): RGBA colour with Unity's named colours, Lerp and approximate ==.
namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float pR, float pG, float pB, float pA)
		{
			r = pR;
			g = pG;
			b = pB;
			a = pA;
		}

		public Color(float pR, float pG, float pB)
		{
			r = pR;
			g = pG;
			b = pB;
			a = 1f;
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public static Color Lerp(Color pA, Color pB, float pT)
		{
			pT = Mathf.Clamp01(pT);
			return new Color(pA.r + (pB.r - pA.r) * pT, pA.g + (pB.g - pA.g) * pT, pA.b + (pB.b - pA.b) * pT, pA.a + (pB.a - pA.a) * pT);
		}

		public static bool operator ==(Color pA, Color pB)
		{
			float r = pA.r - pB.r, g = pA.g - pB.g, b = pA.b - pB.b, a = pA.a - pB.a;
			return r * r + g * g + b * b + a * a < 9.99999944E-11f;
		}

		public static bool operator !=(Color pA, Color pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			if (!(pOther is Color))
			{
				return false;
			}
			Color other = (Color)pOther;
			return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1;
		}
	}
}
