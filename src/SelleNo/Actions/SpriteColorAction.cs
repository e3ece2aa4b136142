/*
 * Tweens a tk2d sprite's color between from and to at the normalized timeline time.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class SpriteColorAction : SimpleCurvedAction<Color>
	{
		public tk2dBaseSprite targetSprite;

		protected override Color CurrentValue()
		{
			return targetSprite.color;
		}

		protected override void ApplyValues(Color from, Color to, float time)
		{
			targetSprite.color = Color.Lerp(from, to, time);
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
