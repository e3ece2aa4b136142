/*
 * Shows the loading view and starts loading scene build index 1 with activation held back. It
 * activates that scene only after 1.6 seconds have passed, the load has reached 90 percent and the
 * view has transitioned out. Start queues these steps in a ChainReaction that Update advances each
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RenvaTra.ChainReaction;

public class ApplicationLoader : MonoBehaviour
{
	private AsyncOperation _async;
	private ViewManager _viewManager;
	private bool _booting;

	private ChainReaction _chain = new ChainReaction();

	private float _delay = 1.6f;

	private void Start()
	{
		_viewManager = GetComponent<ViewManager>();

		_chain.AddAction(() =>
		{
			_viewManager.AddToActiveViews<LoadingView>();
		});
		
		_chain.AddAction(() =>
		{
			StartCoroutine(LoadBootAsync());
		});
		
		_chain.WaitUntil(() => !_viewManager.IsInTransition());
		_chain.WaitUntil(() => isLoaded);
		_chain.AddAction(() =>
		{
			_viewManager.RemoveAllActiveViews();
		});
		
		_chain.WaitUntil(() => !_viewManager.IsInTransition());
		_chain.AddAction(() =>
		{
			_async.allowSceneActivation = true;
		});
	}

	private bool isLoaded
	{
		get
		{
			return _delay <= 0 && _booting;
		}
	}

	private IEnumerator LoadBootAsync()
	{
		_async = Application.LoadLevelAsync(1);
		_async.allowSceneActivation = false;
		yield return null;
	}
	
	private void Update()
	{
		_chain.Update();

		_delay -= Time.deltaTime;

		if (_async != null && _viewManager != null)
		{
			Debug.Log(string.Format("Loading {0}%", _async.progress));

			// Unity holds a load at 0.9 progress while scene activation is off, so 0.9 means it is
			// ready.
			if (_async.progress >= 0.9f && !_booting)
			{
				_booting = true;
			}
		}
	}
}
