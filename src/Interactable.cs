/*
 * IInteractable exposes a position and a lock switch. Interactable maps position onto the
 * transform, leaves focus, lock and facing to subclasses, and has an empty validation.
 */
using UnityEngine;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableValidation;

public interface IInteractable
{
	Vector3 position { get; }

	void Lock(bool pValue);
}

public abstract class Interactable : PVMonobehaviour, IInteractable
{
	public Vector3 position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	protected override void OnValidation(OperationResultHandler pResultHandler)
	{
	}

	public abstract void Focus(bool pValue);

	public abstract void Lock(bool pValue);

	public abstract void LookAt(Vector3 pTarget);
}
