// Stand-in for the Unity 4 player itself: the few members the host (example/) drives it with — the scenes and assets
// of the build, one frame at a time, the pointer and the keys.
using System;

namespace UnityEngine
{
	public static class Engine
	{
		// A scene of the build; its build index is the order of registration.
		public static void RegisterScene(string pName, Action pBuild)
		{
			Application._scenes.Add(new Application.Scene { name = pName, build = pBuild });
		}

		// An asset that Resources.Load / LoadAll find under pPath.
		public static void RegisterAsset(string pPath, Object pAsset)
		{
			Resources._assets.Add(new System.Collections.Generic.KeyValuePair<string, Object>(pPath, pAsset));
		}

		// A blank animation clip of the given length.
		public static AnimationClip CreateAnimationClip(string pName, float pLength)
		{
			return new AnimationClip { name = pName, _length = pLength };
		}

		// An animation event of pAnimator's asset: pMethod is sent to its object pTime seconds into pTrigger's clip.
		public static void AddAnimationEvent(Animator pAnimator, string pTrigger, float pTime, string pMethod)
		{
			pAnimator._controller._events.Add((pTrigger, pTime, pMethod));
		}

		// The pointer and its left button for the next frame.
		public static void SetMouse(Vector3 pPosition, bool pPressed)
		{
			Input.mousePosition = pPosition;
			Input._pressed = pPressed;
		}

		// A key released during the next frame.
		public static void KeyUp(KeyCode pKey)
		{
			Input._keysUp.Add(pKey);
		}

		// Runs one frame of pDeltaTime seconds.
		public static void Step(float pDeltaTime)
		{
			Time.deltaTime = pDeltaTime;
			Time.time += pDeltaTime;
			Input.BeginFrame();
			if (Input.GetMouseButtonDown(0))
			{
				Input._pointed = Lifecycle.SendToPointed("OnMouseDown", null);
			}
			if (Input.GetMouseButtonUp(0) && Input._pointed != null)
			{
				Lifecycle.SendToPointed("OnMouseUp", Input._pointed);
				Input._pointed = null;
			}
			Lifecycle.Frame();
			Input._keysUp.Clear();
		}

		// True once the game has called Application.Quit.
		public static bool isQuitting
		{
			get { return Application._quit; }
		}
	}
}
