/*
 * Tweens a tk2d text mesh's color between from and to at the normalized timeline time.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class TextColorAction : SimpleCurvedAction<Color>
	{
		public tk2dTextMesh targetText;

		protected override Color CurrentValue()
		{
			return targetText.color;
		}

		protected override void ApplyValues(Color from, Color to, float time)
		{
			targetText.color = Color.Lerp(from, to, time);
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
