/*
 * A base behaviour that validates itself once, either in Awake or on an earlier Validate call.
 * Each reported problem goes to the error log, prefixed with the object's name.
 */
using UnityEngine;

namespace Hello.Validation
{
	public delegate void ValidationResultHandler(string pMessage);

	public abstract class ValidatableMonoBehaviour : MonoBehaviour
	{
		private bool _isValidated;

		private void Awake()
		{
			Validate();
		}

		public void Validate()
		{
			// Later Awake or Validate calls do nothing, so OnValidateComponent runs only once per
			// instance.
			if (_isValidated)
			{
				return;
			}

			_isValidated = true;
			OnValidateComponent(pMessage => Debug.LogError(name + ": " + pMessage));
		}

		protected abstract void OnValidateComponent(ValidationResultHandler pResultHandler);

		public T GetElement<T>(string pPath) where T : Component
		{
			return ComponentExtensions.GetElement<T>(this, pPath);
		}
	}

	public abstract class ValidatableGUIElement : ValidatableMonoBehaviour
	{
	}
}
