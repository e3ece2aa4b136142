/// <summary>
/// Scene names; isPlayableLevel is true for any non-null name except boot, arena or GUI.
/// </summary>
public class ApplicationScenes
{
	public const string GUI = "GUI Scene";
	public const string BOOT = "Boot Scene";
	public const string ARENA = "Arena Scene";

	public static bool isPlayableLevel(string pScene)
	{
		return pScene != null && pScene != BOOT && pScene != ARENA && pScene != GUI;
	}
}
