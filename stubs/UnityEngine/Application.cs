// Stand-in for UnityEngine.Application and AsyncOperation (Unity 4): scene loads by name or build index, single or
// additive, synchronous or async (progress stops at 0.9 until allowSceneActivation), OpenURL prints, Quit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		LinuxPlayer = 13
	}

	public sealed class AsyncOperation
	{
		internal Action _load;
		internal bool _now;

		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Application
	{
		internal class Scene
		{
			public string name;
			public Action build;
		}

		internal static List<Scene> _scenes = new List<Scene>();
		private static List<AsyncOperation> _loads = new List<AsyncOperation>();
		internal static bool _quit;

		public static string loadedLevelName { get; private set; }

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		private static AsyncOperation Queue(Scene pScene, bool pAdditive)
		{
			AsyncOperation operation = new AsyncOperation();
			operation._load = () =>
			{
				if (!pAdditive)
				{
					loadedLevelName = pScene.name;
				}
				Lifecycle.Load(pScene.build, pAdditive);
			};
			_loads.Add(operation);
			return operation;
		}

		public static void LoadLevel(string pName)
		{
			Queue(_scenes.Find(p => p.name == pName), false)._now = true;
		}

		public static void LoadLevel(int pIndex)
		{
			Queue(_scenes[pIndex], false)._now = true;
		}

		public static AsyncOperation LoadLevelAsync(int pIndex)
		{
			return Queue(_scenes[pIndex], false);
		}

		public static AsyncOperation LoadLevelAsync(string pName)
		{
			return Queue(_scenes.Find(p => p.name == pName), false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string pName)
		{
			return Queue(_scenes.Find(p => p.name == pName), true);
		}

		// End of frame: a load is done at once when synchronous; an async one moves on a step a frame, one at a time.
		internal static void UpdateLoads()
		{
			foreach (AsyncOperation operation in _loads.FindAll(p => p._now))
			{
				Finish(operation);
			}
			if (_loads.Count == 0)
			{
				return;
			}
			AsyncOperation head = _loads[0];
			if (head.progress < 0.9f)
			{
				head.progress = Mathf.Min(0.9f, head.progress + 0.45f);
			}
			else if (head.allowSceneActivation)
			{
				Finish(head);
			}
		}

		private static void Finish(AsyncOperation pOperation)
		{
			_loads.Remove(pOperation);
			pOperation._load();
			pOperation.progress = 1;
			pOperation.isDone = true;
		}

		public static void OpenURL(string pUrl)
		{
			Console.WriteLine("OpenURL " + pUrl);
		}

		public static void Quit()
		{
			_quit = true;
		}
	}
}
