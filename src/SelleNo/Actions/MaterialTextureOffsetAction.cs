/*
 * Tweens the texture offset of a named texture property on a material, by default the main
 * texture, interpolating the two 2D offsets at the normalized timeline time.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class MaterialTextureOffsetAction : SimpleCurvedAction<Vector2>
	{
		public Material targetMaterial;
		public string propertyName = "_MainTex";

		protected override Vector2 CurrentValue()
		{
			return targetMaterial.GetTextureOffset(propertyName);
		}

		protected override void ApplyValues(Vector2 from, Vector2 to, float time)
		{
			targetMaterial.SetTextureOffset(propertyName, Vector2.Lerp(from, to, time));
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
