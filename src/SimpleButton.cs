/*
 * Button that plays a click sound and pulses its animation target when clicked, then invokes the
 * onClick callback. The pulse runs in a ChainReaction that Update advances each frame.
 */
using UnityEngine;
using RenvaTra.ChainReaction;
using RenvaTra.ProgrammableResource;
using Hello.Validation;

public class SimpleButton : AbstractCustomButton
{
	protected virtual Transform animationTarget
	{
		get { return transform; }
	}

	private const float SCALE_MAX = 1.3f;

	public System.Action<SimpleButton> onClick;

	private ChainReaction _animationChain = new ChainReaction();
	private AudioSetting _audioClick;

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		_audioClick = PRDatabase.GetFirstAttribute<AudioSetting>(p => { return p.name == "Click"; } );
	}

	protected override void OnUp()
	{
		
	}

	protected override void OnDown()
	{
		
	}

	protected override void OnClick()
	{
		_audioClick.Play(0, 1);
		
		// The item stays off until the pulse ends, so repeated clicks cannot queue another
		// animation.
		uiItem.enabled = false;

		// Grows from the current scale to 1.3 over 0.1 seconds, then shrinks to exactly 1 over
		// 0.15 seconds, whatever the starting scale.
		_animationChain.Add(new ChainReactionLerpEvent<Vector3>(animationTarget.localScale, Vector3.one * SCALE_MAX, .1f, Vector3.Lerp)
		{
			OnChange = (Vector3 pValue) =>
			{
				animationTarget.localScale = pValue;
			}
		});

		_animationChain.Add(new ChainReactionLerpEvent<Vector3>(Vector3.one * SCALE_MAX, Vector3.one, .15f, Vector3.Lerp)
		{
			OnChange = (Vector3 pValue) =>
			{
				animationTarget.localScale = pValue;
			}
		});

		_animationChain.AddAction(() =>
		{
			uiItem.enabled = true;

			if (onClick != null)
			{
				onClick(this);
			}
		});
	}

	private void Update()
	{
		_animationChain.Update();
	}
}
