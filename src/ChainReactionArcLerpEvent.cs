/*
 * Moves a position from start to end over a duration in seconds, adding a sine-shaped lift that
 * peaks at halfway. Each frame's position is reported through OnChange while the ChainReaction
 * drives Update and CheckComplete.
 */
using System;
using UnityEngine;
using RenvaTra.ChainReaction;

public class ChainReactionArcLerpEvent : IChainReactionEvent
{
    private Vector3 _from;
    private Vector3 _to;
    private float _arcHeight;

    public Action<Vector3> OnChange;

    private float _time;
    private float _duration;



    public ChainReactionArcLerpEvent(Vector3 from, Vector3 to, float arcHeight, float duration, Action<Vector3> onChange = null)
    {
        _time = 0;
        _duration = duration;
        _from = from;
        _to = to;
        _arcHeight = arcHeight;
        OnChange = onChange;
    }

    void IChainReactionEvent.Update()
    {
        if(CheckComplete())
        {
            return;
        }

        // Each frame's step is capped at 1, so one long frame finishes the move. With duration 0.5
        // and frames of 0.1 s, it finishes after 5 frames.
        _time += Mathf.Clamp01(Time.deltaTime / _duration);

        Vector3 position = Vector3.Lerp(_from, _to, _time);
        // sin(pi t) is zero at both ends, so the arc adds arcHeight only at mid-flight; arcHeight
        // 2 adds 2 at t = 0.5.
        position.y += Mathf.Sin(Mathf.PI * _time) * _arcHeight;

        // Keeps the ball from dropping below the destination height, for example when it starts
        // lower than the target.
        if(position.y < _to.y)
        {
            position.y = _to.y;
        }

        if(OnChange != null)
        {
            // On the final frame, it reports the exact end point, because past t = 1 the sine
            // turns negative.
            if(!CheckComplete())
            {
                OnChange(position);
            }
            else
            {
                OnChange(_to);
            }
        }
    }

    public ITimeProvider timeProvider { get; set; }

    /// <summary>
    /// Restarting the event resets progress so it can run again.
    /// </summary>
    public void Begin()
    {
        _time = 0;
    }

    public void End()
    {
    }

    public bool CheckComplete()
    {
        return _time >= 1f;
    }
}
