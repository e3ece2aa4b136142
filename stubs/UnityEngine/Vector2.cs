// Stand-in for UnityEngine.Vector2 (Unity 4): 2D vector with Unity's operators and the conversion from Vector3.
namespace UnityEngine
{
	/// <summary>
	/// Defines no == operator, unlike Unity's Vector2, whose == compares approximately.
	/// </summary>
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

		public static Vector2 Lerp(Vector2 pFrom, Vector2 pTo, float pT)
		{
			pT = Mathf.Clamp01(pT);
			return new Vector2(pFrom.x + (pTo.x - pFrom.x) * pT, pFrom.y + (pTo.y - pFrom.y) * pT);
		}

		public static Vector2 operator +(Vector2 pA, Vector2 pB)
		{
			return new Vector2(pA.x + pB.x, pA.y + pB.y);
		}

		public static Vector2 operator *(Vector2 pA, float pD)
		{
			return new Vector2(pA.x * pD, pA.y * pD);
		}

		public static implicit operator Vector2(Vector3 pV)
		{
			return new Vector2(pV.x, pV.y);
		}
	}
}
