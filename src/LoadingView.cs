/*
 * Loading view whose spinner turns by -45 degrees per second about the forward axis on each view
 * update; Dispose destroys its GameObject.
 */
using UnityEngine;

public class LoadingView : View
{
	Transform _spinner;

	protected override void OnValidateGUIElement(Hello.Validation.ValidationResultHandler pResultHandler)
	{
		_spinner = GetElement<Transform>("*/Spinner");

	}

	protected override void OnViewEnabled()
	{

	}

	protected override void OnViewDisabled()
	{
	}

	protected override void UpdateView()
	{
		_spinner.Rotate(Vector3.forward, -45 * Time.deltaTime);
	}

	public void Dispose()
	{
		Destroy(gameObject);
	}
}
