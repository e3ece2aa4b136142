/*
 * Acts as an action that plays a list of child actions laid out on its own timeline, so sequences
 * can nest. OnInitialize drops empty containers, initializes the children, measures the total
 * length and editor height, and sorts containers by start. Each OnAction scales the normalized
 * times to that length and passes the span to every container, which decides whether its child
 * enters, updates or leaves.
 */
using System.Collections.Generic;
using UnityEngine;
using SelleNo.Core;


namespace SelleNo
{
	public class CalmefenSequence : CalmefenAction
	{
		private float fromTime;
		private float toTime;

		public List<CalmefenActionContainer> actionContainers = new List<CalmefenActionContainer>();

		private void InitializeActionContainer(CalmefenActionContainer actionContainer)
		{
			actionContainer.Initialize();
		}

		/// <summary>
		/// ForEach accumulator that raises length to the latest end; callers reset length to 0
		/// first.
		/// </summary>
		private void GetMaxLength(CalmefenActionContainer actionContainer)
		{
			length = Mathf.Max(length, actionContainer.end);
		}

		/// <summary>
		/// Same accumulator pattern for the tallest heightPos, kept as editorHeight.
		/// </summary>
		private void GetMaxHeight(CalmefenActionContainer actionContainer)
		{
			editorHeight = Mathf.Max(editorHeight, actionContainer.heightPos);
		}

		/// <summary>
		/// Orders containers by begin so forward playback visits them in start order.
		/// </summary>
		private int ForwardSort(CalmefenActionContainer actionContainerA, CalmefenActionContainer actionContainerB)
		{
			return actionContainerA.begin.CompareTo(actionContainerB.begin);
		}

		private void ResetActionContainer(CalmefenActionContainer actionContainer)
		{
			actionContainer.Reset();
		}

		private void UpdateActionContainerTime(CalmefenActionContainer actionContainer)
		{
			actionContainer.Update(fromTime, toTime);
		}

		private void StopActions(CalmefenActionContainer actionContainer)
		{
			// Nested sequences are stopped recursively; any other action only gets OnActionLeave.
			if (actionContainer.action is CalmefenSequence)
			{
				(actionContainer.action as CalmefenSequence).Stop();
			}
			else
			{
				actionContainer.action.OnActionLeave();
			}
		}

		private void PauseActions(CalmefenActionContainer actionContainer)
		{
			actionContainer.action.OnActionPause();
		}
		
		public bool ContainsAction<T>(T action) where T : CalmefenAction
		{
			for (int i = 0; i < actionContainers.Count; i++)
			{
				CalmefenActionContainer actionContainer = actionContainers[i];

				// Compares by reference and also searches nested sequences recursively.
				if (actionContainer.action == action || (actionContainer.action is CalmefenSequence && (actionContainer.action as CalmefenSequence).ContainsAction(action)))
				{
					return true;
				}
			}

			return false;
		}

		public bool HasAction<T>(string action) where T : CalmefenAction
		{
			for (int i = 0; i < actionContainers.Count; i++)
			{
				CalmefenActionContainer actionContainer = actionContainers[i];
				// Matches the action's name field and type, but only among direct children, unlike
				// ContainsAction.
				if (actionContainer.action.action == action && actionContainer.action is T)
				{
					return true;
				}
			}

			return false;
		}

		public T GetAction<T>(string action) where T : CalmefenAction
		{
			for (int i = 0; i < actionContainers.Count; i++)
			{
				CalmefenActionContainer actionContainer = actionContainers[i];
				if (actionContainer.action.action == action)
				{
					if (actionContainer.action is T)
					{
						// Returns the first name match that is also of type T; a name match of
						// another type is skipped.
						return actionContainer.action as T;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Runs one full enter, update and leave pass over the given normalized span, then stops
		/// every child.
		/// </summary>
		public void Sample(float sampleFrom, float sampleTo)
		{
			OnActionEnter();
			OnAction(sampleFrom, sampleTo);
			OnActionLeave();
			Stop();
		}

		public override void OnInitialize()
		{
			InitializeCurve();
			
			//Remove all NULL assigned nodes.
			for (int i = actionContainers.Count - 1; i >= 0; i--)
			{
				// Walks backwards so a removal does not shift entries still to be visited.
				if (actionContainers[i].action == null)
				{
					actionContainers.Remove(actionContainers[i]);
				}
			}

			// Both values are maxima over the children, so they restart from zero before the
			// passes below.
			length = 0;
			editorHeight = 0;
			actionContainers.ForEach(InitializeActionContainer);
			actionContainers.ForEach(GetMaxLength);
			actionContainers.ForEach(GetMaxHeight);
			actionContainers.ForEach(ResetActionContainer);
			// Sorting comes after the passes above and only changes the order containers are
			// updated in.
			actionContainers.Sort(ForwardSort);
		}

		public override void OnActionEnter()
		{
			actionContainers.ForEach(ResetActionContainer);
		}

		public override void OnAction(float fromTime, float toTime)
		{
			// Converts normalized times to seconds on this timeline; e.g. length 8 with 0.25..0.5
			// gives 2..4, while position keeps the normalized value.
			this.fromTime = fromTime * length;
			this.toTime = toTime * length;
			this.position = toTime;

			if (fromTime <= toTime)
			{
				for (int i = 0; i < actionContainers.Count; i++)
				{
					UpdateActionContainerTime(actionContainers[i]);
				}
			}
			else
			{
				// Backward playback visits containers in reverse start order.
				for (int i = actionContainers.Count - 1; i >= 0; i--)
				{
					UpdateActionContainerTime(actionContainers[i]);
				}
			}
		}

		public override void OnActionPause()
		{
			// Forwards the pause to every direct child action.
			actionContainers.ForEach(PauseActions);
		}

		public override void OnActionLeave()
		{
		}

		/// <summary>
		/// Recomputes length from the containers on every call, also updating the stored length.
		/// </summary>
		public override float GetContentDuration()
		{
			length = 0;
			actionContainers.ForEach(GetMaxLength);
			
			return length;
		}

		public void Stop()
		{
			actionContainers.ForEach(StopActions);
		}

		public float position{ get; private set; }
		public float length{ get; private set; }
		public float editorHeight{ get; private set; }
	}
}
