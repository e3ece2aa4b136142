/*
 * When no ApplicationRunner exists yet, it stores which scene to return to in the static scene
 * field and loads the boot scene; NONE only clears the field. In every case the portal then
 * destroys its own GameObject.
 */
using System;
using RenvaTra.ProgrammableResource;
using UnityEngine;
using Object = UnityEngine.Object;

public class ApplicationPortal : MonoBehaviour
{
	public static string scene = ApplicationScenes.BOOT;

	public enum Behaviour
	{
		NORMAL,
		DIRECT,
		NONE
	}

	public Behaviour behaviour;

	private ApplicationRunner runner
	{
		get { return FindObjectOfType(typeof(ApplicationRunner)) as ApplicationRunner; }
	}

	private void Start()
	{
		if (runner == null)
		{
			switch (behaviour)
			{
				case Behaviour.NONE:
					scene = null;
					break;
				case Behaviour.DIRECT:

					scene = Application.loadedLevelName;
					Application.LoadLevel(ApplicationScenes.BOOT);
					break;
				case Behaviour.NORMAL:
					scene = null;
					Application.LoadLevel(ApplicationScenes.BOOT);
					break;
			}
		}

		Dispose();
	}

	private void Dispose()
	{
		Destroy(gameObject);
	}
}
