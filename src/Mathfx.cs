/*
 * Hermite eases pValue with 3t²−2t³ before lerping. For example, t = 0.5 gives the midpoint and t
 * = 0.25 gives 0.15625 of the way.
 */
using UnityEngine;

public static class Mathfx
{
	public static float Hermite(float pStart, float pEnd, float pValue)
	{
		return Mathf.Lerp(pStart, pEnd, pValue * pValue * (3.0f - 2.0f * pValue));
	}
}
