/// <summary>
/// Holds language code constants; ENGLISH is the session's default language.
/// </summary>
public class ApplicationLanguages
{
	public const string ENGLISH = "en";
}
