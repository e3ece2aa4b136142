/*
 * Credits view that binds two sprites by path during validation; its enable and disable hooks do
 * nothing.
 */
using Hello.GUI;
using Hello.Validation;
using tk2dRuntime.TileMap;

public class PresentedByView : View
{
	private tk2dSprite _sprite1;
	private tk2dSprite _sprite2;

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		_sprite1 = GetElement<tk2dSprite>("*/Sprite-RENMEREX");
		_sprite2 = GetElement<tk2dSprite>("*/Sprite-RenvaTra");
	}

	protected override void OnViewEnabled()
	{
	}
	
	protected override void OnViewDisabled()
	{
	}
}
