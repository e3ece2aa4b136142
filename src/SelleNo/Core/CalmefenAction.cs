/*
 * Base contract for timeline actions: a container calls OnActionEnter, then OnAction with
 * curve-shaped normalized times, then OnActionLeave as the playhead crosses its span.
 */
using UnityEngine;

namespace SelleNo.Core
{
	public abstract class CalmefenAction : MonoBehaviour
	{
		public string action = string.Empty;
		public AnimationCurve curve;

		public abstract void OnInitialize();

		public abstract void OnActionEnter();
		public abstract void OnAction(float fromTime, float toTime);
		public abstract void OnActionPause();
		public abstract void OnActionLeave();

		public abstract float GetContentDuration();

		public void InitializeCurve()
		{
			// A missing or empty curve becomes a linear 0-to-1 ramp, so Evaluate passes times
			// through unchanged.
			if (curve == null || curve.length == 0)
			{
				curve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
			}
		}
	}
}
