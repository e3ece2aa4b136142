/*
 * Places one action on a sequence timeline between begin and end and turns each time step into
 * enter, update and leave calls on it.
 */
using System;
using UnityEngine;

namespace SelleNo.Core
{
	[Serializable]
	public class CalmefenActionContainer
	{
		private bool isInside;
		public CalmefenAction action;
		public float heightPos;
		public float begin;
		public float end;
		
		public void Initialize()
		{
			action.InitializeCurve();
			action.OnInitialize();
		}

		public void Reset()
		{
			isInside = false;
		}

		public void Update(float fromTime, float toTime)
		{
			bool forward = toTime >= fromTime;

			bool actionEnter = false;
			bool actionLeave = false;
			bool actionUpdate = false;

			if (!isInside)
			{
				// Enters when the step crosses begin going forward, or end going backward.
				actionEnter = forward && fromTime <=  begin && begin <=  toTime || !forward && fromTime >=  end && end >=  toTime;
				if (actionEnter) { isInside = true; }
			}

			if (isInside)
			{
				// Checked in the same call, so one step spanning the whole action enters, updates
				// and leaves at once.
				actionLeave = forward && fromTime <=  end && end <=  toTime || !forward && fromTime >=  begin && begin >=  toTime;
				if (actionLeave) { isInside = false; }
			}

			// Also updates whenever toTime lands inside the span, even with no edge crossed.
			actionUpdate = actionEnter || actionLeave || toTime >= begin && toTime <= end;

			if (actionEnter)
			{
				this.action.OnActionEnter();
			}

			if (actionUpdate)
			{
				// Maps seconds to 0..1 within the span, e.g. begin 2, end 6, time 3 gives 0.25,
				// before the curve reshapes it; zero duration gives 0.
				float normInBeginTime = duration == 0 ? 0 : Mathf.Clamp01((fromTime - begin) / duration);
				float normInEndTime = duration == 0 ? 0 : Mathf.Clamp01((toTime - begin) / duration);

				normInBeginTime = this.action.curve.Evaluate(normInBeginTime);
				normInEndTime = this.action.curve.Evaluate(normInEndTime);

				this.action.OnAction(normInBeginTime, normInEndTime);
			}

			if (actionLeave)
			{
				this.action.OnActionLeave();
			}
		}

		public float duration
		{
			get
			{
				return end - begin;
			}
		}
	}
}
