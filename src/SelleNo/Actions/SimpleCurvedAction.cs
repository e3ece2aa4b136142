/*
 * Base for actions that write a value directly on every update: subclasses read and write the
 * value, and this class interpolates between two endpoints at the curve-shaped normalized time it
 * is given.
 */
using UnityEngine;
using SelleNo.Core;

namespace SelleNo.Actions
{
	public abstract class SimpleCurvedAction<T> : CalmefenAction
	{
		private T sampledFrom;
		private T sampledTo;

		[SerializeField]
		public T
			from,
			to;
		public bool ignoreSourcePosition;

		protected abstract T CurrentValue();
		protected abstract void ApplyValues(T from, T to, float time);

		public override void OnInitialize()
		{

		}

		public override void OnActionEnter()
		{
			sampledFrom = ignoreSourcePosition ? CurrentValue() : from;
			sampledTo = ignoreSourcePosition ? CurrentValue() : to;
		}

		public override void OnAction(float fromTime, float toTime)
		{
			bool forward = fromTime <= toTime;
			
			// Going forward pins the end to `to` and keeps the start sampled on enter; going
			// backward pins the start to `from` instead.
			if (forward)
			{
				sampledTo = to;
			}
			else
			{
				sampledFrom = from;
			}

			ApplyValues(sampledFrom, sampledTo, toTime);
		}

		public override void OnActionPause()
		{

		}

		public override void OnActionLeave()
		{

		}
	}
}
