/*
 * Per-frame Unity hook that drives the music wrapper's Update once it is assigned.
 */
using UnityEngine;

public class MusicHandlerInstance : MonoBehaviour
{
	public MusicHandler.MusicWrapper Music { get; set; }

    protected void Update()
    {
        if(Music != null)
            Music.Update();
    }
}
