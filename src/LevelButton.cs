/*
 * Level selection button with a number label and four background sprites, one per level state.
 * Validation finds the child elements by name. SetState shows the matching sprite and blocks
 * clicks on locked levels.
 */
using UnityEngine;
using RenvaTra.ProgrammableResource;
using Hello.Validation;

public class LevelButton : SimpleButton
{
	private tk2dTextMesh _levelLabel;
	private tk2dSprite _lockedSprite;
	private tk2dSprite _unlockedSprite;
	private tk2dSprite _playedSprite;
	private tk2dSprite _starSprite;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		_levelLabel = this.GetElement<tk2dTextMesh>("Number");
		_lockedSprite = this.GetElement<tk2dSprite>("Gray BG");
		_playedSprite = this.GetElement<tk2dSprite>("Green BG");
		_unlockedSprite = this.GetElement<tk2dSprite>("Orange BG");
		_starSprite = this.GetElement<tk2dSprite>("Star BG");
	}

	public void SetText(string pText)
	{
		_levelLabel.text = pText;
	}

	private void SetSpriteEnabled(tk2dSprite pSprite, bool pEnabled)
	{
		// Calls SetActive only when the active state would actually change.
		if (pSprite.gameObject.activeSelf != pEnabled)
		{
			pSprite.gameObject.SetActive(pEnabled);
		}
	}

	public void SetState(LevelSettings.State pState)
	{
		// All four sprites are hidden first, so exactly one ends up visible for a listed state;
		// any other state leaves none visible.
		SetSpriteEnabled(_lockedSprite, false);
		SetSpriteEnabled(_unlockedSprite, false);
		SetSpriteEnabled(_playedSprite, false);
		SetSpriteEnabled(_starSprite, false);

		switch (pState)
		{
			case LevelSettings.State.LOCKED:
				SetSpriteEnabled(_lockedSprite, true);
				break;
			case LevelSettings.State.UNLOCKED:
				SetSpriteEnabled(_unlockedSprite, true);
				break;
			case LevelSettings.State.PLAYED:
				SetSpriteEnabled(_playedSprite, true);
				break;
			case LevelSettings.State.STAR:
				SetSpriteEnabled(_starSprite, true);
				break;
		}

		// Turning off the collider makes a locked button ignore input.
		collider2D.enabled = pState != LevelSettings.State.LOCKED;
	}
}
