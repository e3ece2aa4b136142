/*
 * Tweens a transform's rotation by interpolating Euler angles per axis and rebuilding a
 * quaternion, in local or world space per the local flag, so 350 to 10 degrees sweeps back through
 * 180 rather than across 0.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class RotationAction : SimpleCurvedAction<Vector3>
	{
		public Transform targetTransform;
		public bool local = true;

		protected override Vector3 CurrentValue()
		{
			return local ? targetTransform.localRotation.eulerAngles : targetTransform.rotation.eulerAngles;
		}

		protected override void ApplyValues(Vector3 from, Vector3 to, float time)
		{
			if (local)
			{
				targetTransform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, time));
			}
			else
			{
				targetTransform.rotation = Quaternion.Euler(Vector3.Lerp(from, to, time));
			}
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
