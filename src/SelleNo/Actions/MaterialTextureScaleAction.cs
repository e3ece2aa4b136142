/*
 * Tweens the texture scale of a named texture property on a material, by default the main texture,
 * interpolating the two 2D scales at the normalized timeline time.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class MaterialTextureScaleAction : SimpleCurvedAction<Vector2>
	{
		public Material targetMaterial;
		public string propertyName = "_MainTex";

		protected override Vector2 CurrentValue()
		{
			return targetMaterial.GetTextureScale(propertyName);
		}

		protected override void ApplyValues(Vector2 from, Vector2 to, float time)
		{
			targetMaterial.SetTextureScale(propertyName, Vector2.Lerp(from, to, time));
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
