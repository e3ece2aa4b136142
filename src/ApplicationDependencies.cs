/*
 * Dependencies an application state waits on. Each one fills a field on the shared
 * ApplicationSession, and isLoaded reports whether that field is ready. The scene-based ones first
 * search the loaded scenes for their component and start an additive async load only if it is
 * missing. Update then repeats the search once the load is done. The loading view and locale are
 * resolved directly in Load.
 */
using RenvaTra.ApplicationStates;
using RenvaTra.ProgrammableResource;
using UnityEngine;

class GUIDependency : SceneResourceDependency<ViewManager>
{
	private ApplicationSession _session;

	public GUIDependency(ApplicationSession pSession)
	{
		_session = pSession;
	}

	protected override void SetResult(ViewManager pResult)
	{
		_session.viewmanager = pResult;
	}

	public override void Load()
	{
		BeginSceneLoad(ApplicationScenes.GUI, true);
	}

	public override bool isLoaded
	{
		get
		{
			// Requires the found object to be named ViewManager, not just any ViewManager
			// component.
			return _session.viewmanager != null && _session.viewmanager.gameObject.name == "ViewManager";
		}
	}
}

class LevelSceneDependency : SceneResourceDependency<GameRunner>
{
	private ApplicationSession _session;
	private string _scene;

	public LevelSceneDependency(ApplicationSession pSession, string pScene)
	{
		_session = pSession;
		_scene = pScene;
	}

	protected override void SetResult(GameRunner pResult)
	{
		_session.game = pResult;
	}

	public override void Load()
	{
		BeginSceneLoad(_scene, true);
	}

	public override bool isLoaded
	{
		get
		{
			// Also checks that the session's current level names this scene, so a runner left from
			// another level counts as not loaded.
			return _session.game != null && _session.currentLevel.sceneID == _scene;
		}
	}
}

class LoadingGraphicsDependency : IDependency
{
	private ApplicationSession _session;

	public LoadingGraphicsDependency(ApplicationSession pSession)
	{
		_session = pSession;
	}

	public void Load()
	{
		_session.loadingView = Object.FindObjectOfType<LoadingView>();
	}

	public void Update()
	{
	}

	public bool isLoaded
	{
		get
		{
			return _session.loadingView != null;
		}
	}
}

class LocaleDependency : IDependency
{
	private ApplicationSession _session;

	public LocaleDependency(ApplicationSession pSession)
	{
		_session = pSession;
	}

	public void Load()
	{
		if (!isLoaded)
		{
			ApplicationGlobalizer.LoadLanguage(_session.language);
		}
	}

	public void Update()
	{
	}

	public bool isLoaded
	{
		get { return _session.language == ApplicationGlobalizer.currentLanguage && ApplicationGlobalizer.isReady; }
	}
}

public abstract class SceneResourceDependency<T> : IDependency where T : Component
{
	private string _scene = string.Empty;
	
	/// <summary>
	/// Zero means the component search runs on the first Update after the load reports done.
	/// </summary>
	private const int WAIT_FOR_FRAMES = 0;
	private AsyncOperation _loadOperation;
	private int _frameCounter = 0;

	protected abstract void SetResult(T pResult);
	public abstract void Load();
	public abstract bool isLoaded { get;  }

	public void Update()
	{
		if (_loadOperation != null && _loadOperation.isDone)
		{
			// Post-decrement compares the old value: with a start of 2, the search would first run
			// on the third Update after the load is done. At zero the check passes on every later
			// Update.
			if (_frameCounter-- <= 0)
			{
				SetResult(Object.FindObjectOfType(typeof(T)) as T);

				if (!isLoaded)
				{
					Debug.LogError("Could not find resource " + typeof(T).Name + " in scene " + _scene);
				}
			}
		}
	}

	protected void BeginSceneLoad(string pScene, bool pAdditive)
	{
		// Searching before loading means a component that is already present skips the scene load
		// entirely.
		SetResult(Object.FindObjectOfType(typeof(T)) as T);

		if (!isLoaded)
		{
			_frameCounter = WAIT_FOR_FRAMES;

			if (pAdditive)
			{
				_loadOperation = Application.LoadLevelAdditiveAsync(_scene = pScene);
			}
			else
			{
				_loadOperation = Application.LoadLevelAsync(_scene = pScene);
			}
		}
	}
}
