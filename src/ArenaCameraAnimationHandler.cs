/*
 * Moves the camera between scripted poses in one of two modes. Automatic mode plays an Animation
 * clip and detects when playback stops. Manual mode lerps the camera transform from its current
 * pose to a clip's final pose over the clip's length. The owner must call Update every frame. The
 * single stored completion callback fires once and is then cleared. Reset stops playback, drops
 * any pending callback and returns to Automatic.
 */
using System;
using UnityEngine;

public class ArenaCameraAnimationHandler
{
    private enum AnimationType
    {
        Automatic,
        Manual
    }



    private AnimationType _activeAnimationType;
    private Animation _animation;
    private bool _prevAnimationPlay;

    private Camera _camera;
    private Vector3 _fromPosition;
    private Quaternion _fromRotation;

    private Vector3 _toPosition;
    private Quaternion _toRotation;

    private float _duration;
    private float _time;

    private System.Action _onAnimationComplete;



    /// <summary>
    /// The Animation component is enabled here so that Play and Sample affect the camera.
    /// </summary>
    public ArenaCameraAnimationHandler(Animation animation, Camera camera)
    {
		_animation = animation;
		_animation.enabled = true;

        _camera = camera;
    }

    public void Update()
    {
        switch (_activeAnimationType) {
            case AnimationType.Automatic:
            {
                // Completion is the falling edge from playing to stopped; _prevAnimationPlay holds
                // last frame's state.
                if(!_animation.isPlaying && _prevAnimationPlay)
                {
                    InvokeOnAnimationComplete();
                }
                _prevAnimationPlay = _animation.isPlaying;
                break;
            }
            case AnimationType.Manual:
            {
                // After _time reaches 1, every later Update calls the completion again, which does
                // nothing once the callback is cleared.
                if(_time < 1)
                {
                    _time += Time.deltaTime / _duration;
                    _camera.transform.position = Vector3.Lerp(_fromPosition, _toPosition, Mathfx.Hermite(0, 1, _time));
                    _camera.transform.rotation = Quaternion.Lerp(_fromRotation, _toRotation, Mathfx.Hermite(0, 1, _time));
                }
                else
                {
                    InvokeOnAnimationComplete();
                }
                
                break;
            }
            default:
                break;
        }
    }

    /// <summary>
    /// Clears the callback after calling it, so each request completes at most once.
    /// </summary>
    private void InvokeOnAnimationComplete()
    {
        if(_onAnimationComplete != null)
        {
            _onAnimationComplete();
            _onAnimationComplete = null;
        }
    }



    /// <summary>
    /// An unknown clip name is ignored entirely: the mode is not changed and onComplete is never
    /// stored or called.
    /// </summary>
    public void Play(string clip, System.Action onComplete)
    {
        if(_animation.GetClip(clip) != null)
        {
            _animation.Play(clip);
            _activeAnimationType = AnimationType.Automatic;
            _onAnimationComplete = onComplete;
        }
    }

    public void Reset()
    {
		if(_animation.isPlaying)
		{
			_animation.Stop();
        	_animation.Rewind();
        }
        _time = 0;
        _prevAnimationPlay = false;
        _onAnimationComplete = null;

        _activeAnimationType = AnimationType.Automatic;
    }

    /// <summary>
    /// Samples the clip at its end with full weight to set the final pose at once, then disables
    /// and rewinds it. Setting _prevAnimationPlay makes the next Automatic Update see a falling
    /// edge and fire onComplete.
    /// </summary>
    public void ImmidiateTransition(string clip, System.Action onComplete)
    {
        AnimationState clipState = _animation[clip];

        clipState.normalizedTime = 1f;
        clipState.enabled = true;
        clipState.weight = 1f;
        _animation.Sample();

        clipState.enabled = false;
        _animation.Rewind();

        _onAnimationComplete = onComplete;
        _prevAnimationPlay = true;
    }

    /// <summary>
    /// Samples the end pose only to read the target, then restores the start pose in the same call,
    /// so no jump is rendered. Duration is the clip length in seconds.
    /// </summary>
    public void AnimateToClipEnd(string clip, System.Action onComplete)
    {
        _fromPosition = _camera.transform.position;
        _fromRotation = _camera.transform.rotation;

        AnimationState clipState = _animation[clip];

        clipState.normalizedTime = 1f;
        clipState.enabled = true;
        clipState.weight = 1f;
        _animation.Sample();

        _duration = clipState.length;

        clipState.enabled   = false;

        _toPosition = _camera.transform.position;
        _toRotation = _camera.transform.rotation;

        _camera.transform.position = _fromPosition;
        _camera.transform.rotation = _fromRotation;

        _time = 0;
        _activeAnimationType = AnimationType.Manual;
        _onAnimationComplete = onComplete;
    }
}
