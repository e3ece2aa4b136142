/*
 * Exposes a blend value clamped to 0..1; setting it writes targetMaterial as an interpolation
 * between the two source materials.
 */
using UnityEngine;

public class MaterialBlender : MonoBehaviour
{
	private float currentBlend = 0.0f;
	public Material targetMaterial;
	public Material sourceMaterialA;
	public Material sourceMaterialB;

	public float blend
	{
		get
		{
			return currentBlend;
		}
		set
		{
			targetMaterial.Lerp(sourceMaterialA, sourceMaterialB, currentBlend = Mathf.Clamp01(value));
		}
	}
}
