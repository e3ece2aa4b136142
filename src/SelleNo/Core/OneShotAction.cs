/*
 * Base for instant actions: entering the span runs OnAction once, while updates, pauses and leaves
 * do nothing.
 */
namespace SelleNo.Core
{
	public abstract class OneShotAction : CalmefenAction
	{
		protected abstract void OnAction();

		public override void OnInitialize()
		{

		}

		public override void OnAction(float fromTime, float toTime)
		{

		}

		public override void OnActionPause()
		{

		}

		public override void OnActionLeave()
		{

		}

		public override void OnActionEnter()
		{
			OnAction();
		}

		public override float GetContentDuration()
		{
			return 1.0f;
		}
	}
}
