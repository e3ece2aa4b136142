/*
 * Interpolates a CameraFade's overlay color between the two colors the curved-action base
 * supplies, at the normalized timeline time.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class CameraFadeAction : SimpleCurvedAction<Color> {
		public CameraFade targetCameraFade;

		protected override Color CurrentValue() {
			return targetCameraFade.color;
		}

		protected override void ApplyValues(Color from, Color to, float time) {
			targetCameraFade.color = Color.Lerp(from, to, time);
		}

		public override float GetContentDuration() {
			return 1.0f;
		}
	}
}
