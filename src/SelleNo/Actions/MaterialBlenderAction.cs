/*
 * Tweens a MaterialBlender's blend value between from and to at the normalized timeline time; the
 * blender itself clamps the result to 0..1.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class MaterialBlenderAction : SimpleCurvedAction<float>
	{
		public MaterialBlender targetMaterialBlender;

		protected override float CurrentValue()
		{
			return targetMaterialBlender.blend;
		}

		protected override void ApplyValues(float from, float to, float time)
		{
			targetMaterialBlender.blend = Mathf.Lerp(from, to, time);
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
