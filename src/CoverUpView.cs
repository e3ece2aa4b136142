/*
 * Every view hook is empty; states add this view and then wait on the view manager's transition.
 */
using UnityEngine;

public class CoverUpView : View
{
	SelleNo.CalmefenSequence _sequence;

	protected override void OnValidateGUIElement(Hello.Validation.ValidationResultHandler pResultHandler)
	{

	}

	protected override void OnViewEnabled()
	{

	}

	protected override void OnViewDisabled()
	{
	}
}
