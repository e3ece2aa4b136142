/*
 * Tweens a transform's position between from and to, in local or world space per the local flag;
 * the same flag picks which position is read when ignoreSourcePosition samples the current value.
 */
using SelleNo.Core;
using UnityEngine;

namespace SelleNo.Actions
{
	public class PositionAction : SimpleCurvedAction<Vector3>
	{
		public Transform targetTransform;
		public bool local = true;

		protected override Vector3 CurrentValue()
		{
			return local ? targetTransform.localPosition : targetTransform.position;
		}

		protected override void ApplyValues(Vector3 from, Vector3 to, float time)
		{
			if (local)
			{
				targetTransform.localPosition = Vector3.Lerp(from, to, time);
			}
			else
			{
				targetTransform.position = Vector3.Lerp(from, to, time);
			}
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
