/*
 * Simple button whose click pulse scales the Flags child found during validation instead of the
 * whole button.
 */
using UnityEngine;
using Hello.Validation;

public class TeamButton : SimpleButton
{
	private Transform _flag;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		_flag = this.GetElement<Transform>("*/Flags");
	}

	protected override Transform animationTarget
	{
		get { return _flag.transform; }
	}
}
