/*
 * On Awake, each PVMonobehaviour runs its subclass's OnValidation, which reports problems through
 * a handler that logs each one as an error with its source; GetElement forwards to
 * ComponentExtensions.
 */
using UnityEngine;
using RenvaTra.InCommon;

namespace RenvaTra.ProgrammableValidation
{
	public abstract class PVMonobehaviour : MonoBehaviour
	{
		private void Awake()
		{
			OnValidation(pMessage => Debug.LogError(pMessage.source + ": " + pMessage.message));
		}

		protected abstract void OnValidation(OperationResultHandler pResultHandler);

		public T GetElement<T>(string pPath) where T : Component
		{
			return ComponentExtensions.GetElement<T>(this, pPath);
		}
	}

	public class ValidationComponent : MonoBehaviour
	{
	}
}
