/*
 * Shows child views by type. The child views, inactive ones included, are gathered once on first
 * use, and GetView validates the match it returns. AddToActiveViews shows a view and records it,
 * and RemoveAllActiveViews hides every recorded view and forgets them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ViewManager : MonoBehaviour
{
	private View[] _views;
	private List<View> _activeViews = new List<View>();

	private View[] views
	{
		get
		{
			if (_views == null)
			{
				// Views added after this first lookup are never found.
				_views = GetComponentsInChildren<View>(true);
			}

			return _views;
		}
	}

	public T GetView<T>() where T : View
	{
		foreach (View view in views)
		{
			if (view is T)
			{
				view.Validate();
				return (T)view;
			}
		}

		Debug.LogError("No view " + typeof(T).Name);
		return null;
	}

	public T AddToActiveViews<T>() where T : View
	{
		T view = GetView<T>();

		view.TransitionIn(null);
		_activeViews.Add(view);

		return view;
	}

	public void RemoveAllActiveViews()
	{
		foreach (View view in _activeViews)
		{
			view.TransitionOut(null);
		}

		_activeViews.Clear();
	}

	public bool IsInTransition()
	{
		foreach (View view in views)
		{
			if (view.isInTransition)
			{
				return true;
			}
		}

		return false;
	}
}
