/*
 * Static helpers that open two fixed links, one for a movie and one for music, with Unity's URL
 * opener.
 */
using UnityEngine;

public class ApplicationSettings
{
	public static string movieURL = "http://aka.ms/WCQAuTube";
    public static string musicURL = "http://click.linksynergy.com/fs-bin/click?id=YOUR_AFFILIATE_ID&subid=&offerid=317459.1&type=10&tmpid=14162&RD_PARM1=http%3A%2F%2Fmusic.xbox.com%2FAlbum%2F4df54908-0100-11db-89ca-0019b92a3933%3Faction%3Dplay";

	/// <summary>
	/// The links are public static fields, so other code can replace one before the matching open
	/// call.
	/// </summary>
	public static void OpenMusic()
	{
		Application.OpenURL(musicURL);
	}
	
	public static void OpenMovie()
	{
		Application.OpenURL(movieURL);
	}
}
