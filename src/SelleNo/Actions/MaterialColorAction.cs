/*
 * Tweens a named color property of a material between from and to at the normalized timeline time,
 * reading the material's current color when ignoreSourcePosition is set.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class MaterialColorAction : SimpleCurvedAction<Color>
	{
		public Material targetMaterial;
		public string propertyName = "Color Property";

		protected override Color CurrentValue()
		{
			return targetMaterial.GetColor(propertyName);
		}

		protected override void ApplyValues(Color from, Color to, float time)
		{
			targetMaterial.SetColor(propertyName, Color.Lerp(from, to, time));
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
