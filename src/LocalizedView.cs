/*
 * Base view with empty view hooks. It gives subclasses GetText, which looks up a localized string
 * by key through ApplicationGlobalizer.
 */
using Hello.GUI;
using tk2dRuntime.TileMap;
public class LocalizedView : View
{
    protected override void OnValidateGUIElement(Hello.Validation.ValidationResultHandler pResultHandler)
    {
    }
    protected override void OnViewEnabled()
    {
    }
    protected override void OnViewDisabled()
    {
    }
    protected string GetText(string pKey)
    {
        return ApplicationGlobalizer.GetString(pKey);
    }
}
