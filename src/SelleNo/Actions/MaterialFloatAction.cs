/*
 * Tweens a named float property of a material between from and to at the normalized timeline time,
 * reading the material's current value when ignoreSourcePosition is set.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class MaterialFloatAction : SimpleCurvedAction<float>
	{
		public Material targetMaterial;
		public string propertyName = "Float Property";

		protected override float CurrentValue()
		{
			return targetMaterial.GetFloat(propertyName);
		}

		protected override void ApplyValues(float from, float to, float time)
		{
			targetMaterial.SetFloat(propertyName, Mathf.Lerp(from, to, time));
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
