/*
 * Static front for one shared MusicWrapper that plays two looping audio sources and crossfades
 * between them. StartMusic creates the wrapper on first use and starts playback, and FadeToState
 * and SetVolume do nothing until then. The wrapper's Update runs each frame from its
 * MusicHandlerInstance object. It counts down a delay, then runs a crossfade or eases the active
 * source toward the requested volume. It also keeps the main source inside a sample interval and
 * switches intervals at the loop point when a queued state differs.
 */
using System;
using UnityEngine;

public static class MusicHandler
{
    public enum MusicState
    {
        None,
        Intro,
        Ambient,
        Winning,
    }

    private class LoopInterval
    {
        public readonly int SampleStartTime;
        public readonly int SampleEndTime;

        public LoopInterval(int start, int end)
        {
            SampleStartTime = start;
            SampleEndTime = end;
        }
    }


    public class MusicWrapper
    {
        MusicState _playingState;
        AudioSetting _setting;
        AudioSource _source, _secondarySource;
        LoopInterval _currentInterval;
        /// <summary>
        /// Queued state; the loop interval follows it only when playback passes the current
        /// interval's end.
        /// </summary>
        public MusicState State { get; set; }

        public bool IsPlaying { get { return _source != null && _source.isPlaying; } }
        
        /// <summary>
        /// True while _source is the active source; each FadeToState call that gets past its
        /// Ambient check flips it.
        /// </summary>
        bool _mainActive = true;

        private AudioSource ActiveSource
        {
            get
            {
                if (_mainActive)
                    return _source;
                else
                    return _secondarySource;
            }
        }
        
        /// <summary>
        /// _fadeTimer counts down from _fadeDuration during a crossfade, and _delayTimer holds the
        /// fade back first; the min volumes stay 0 as declared.
        /// </summary>
        float _fadeTimer, _fadeDuration = 1f, _delayTimer;
        float _mainMaxVolume = 1f, _mainMinVolume;
        float _secondaryMaxVolume = 1f, _secondaryMinVolume;
        /// <summary>
        /// Target volume that Update eases the active source toward when no crossfade is running.
        /// </summary>
        float _setVolume;

        public MusicWrapper()
        {
            _setting = RenvaTra.ProgrammableResource.PRDatabase.GetFirstAttribute<AudioSetting>(p => p.name == "Music Loop");
            State = MusicState.None;

            _playingState = State;

            GameObject mu = new GameObject("MusicHandler");
            var mus = (MusicHandlerInstance)mu.AddComponent(typeof(MusicHandlerInstance));
            mus.Music = this;
        }

        private static int StateToClip(MusicState state)
        {
            switch (state)
            {
                case MusicState.Intro:
                    return 0;
                case MusicState.Ambient:
                    return 1;
                case MusicState.Winning:
                    return 3;
            }
            return 0;
        }

        /// <summary>
        /// Sample ranges for the main source: Intro loops 0 to 660380 and Ambient 660380 to
        /// 2313027. Other states return null, which Update treats as keeping the current range.
        /// </summary>
        private static LoopInterval StateToInterval(MusicState state)
        {
            switch (state)
            {
                case MusicState.Intro:
                    return new LoopInterval(0 , 660380);
                case MusicState.Ambient:
                    return new LoopInterval(0 + 660380, 2313027);
            }
            return null;
        }
        
        public void QueueState(MusicState state)
        {
            State = state;
        }

        /// <summary>
        /// Needs at least two clips in the setting. The main source plays clip 0 at 0.5, which also
        /// becomes the target volume, and the secondary plays clip 1 muted. State is then queued as
        /// Ambient, so a start in Intro plays the intro range once and moves to the ambient range
        /// at its end.
        /// </summary>
        public void Play(MusicState state)
        {
            _source = CreateAudioSourceGameObject();
            _source.clip = _setting.Clips[0];
            _source.volume = 0.5f;
            _setVolume = _source.volume;

            _secondarySource = CreateAudioSourceGameObject();
            _secondarySource.clip = _setting.Clips[1];
            _secondarySource.volume = 0f;
            
            _playingState = state;
            _currentInterval = StateToInterval(state);
            _source.Play();
            _source.loop = true;
            _secondarySource.Play();
            _secondarySource.loop = true;
            State = MusicState.Ambient;
        }

        public void Stop()
        {
            _source.Stop();
        }


        
        AudioSource CreateAudioSourceGameObject()
        {
            GameObject go = new GameObject("AudioSource");
            go.SetActive(true);
            // Kept across scene loads so the sources survive scene changes.
            UnityEngine.Object.DontDestroyOnLoad(go);
            return go.AddComponent<AudioSource>();
        }


        public void Update()
        {
            // Nothing happens until Play has created the sources and picked a state that has an
            // interval.
            if (_source != null && _currentInterval != null)
            {
                if(_delayTimer > 0)
                {
                    _delayTimer -= Time.deltaTime;
                }

                // The ratio _fadeTimer / _fadeDuration falls from 1 to 0, and Mathf.Lerp clamps
                // it, so the last frame lands on the end volumes. With the secondary now active,
                // main goes from its max to 0 and secondary from 0 to its max; the else branch
                // mirrors this when switching back.
                if (_delayTimer <= 0 && _fadeTimer > 0)
                {
                    
                    _fadeTimer -= Time.deltaTime;
                    float time = _fadeTimer;
                    Mathf.Clamp01(time);

                    if (!_mainActive)
                    {
                        _source.volume = Mathf.Lerp(_mainMinVolume, _mainMaxVolume, _fadeTimer / _fadeDuration);
                        _secondarySource.volume = Mathf.Lerp(_secondaryMaxVolume, _secondaryMinVolume, _fadeTimer / _fadeDuration);
                    }
                    else
                    {
                        _source.volume = Mathf.Lerp(_mainMaxVolume, _mainMinVolume, _fadeTimer / _fadeDuration);
                        _secondarySource.volume = Mathf.Lerp(_secondaryMinVolume, _secondaryMaxVolume, _fadeTimer / _fadeDuration);
                    }                    
                }
                else if (_delayTimer <= 0 && _setVolume != ActiveSource.volume)
                {
                        // The active source moves by deltaTime / (_fadeDuration + 1) per frame,
                        // 0.5 per second after a 1-second fade, so 0.5 to 0.3 takes about 0.4
                        // seconds. Within 0.01 of the target it snaps and stores the value as that
                        // source's max for the next crossfade.
                        if (ActiveSource.volume > _setVolume)
                            ActiveSource.volume -= Time.deltaTime / (_fadeDuration + 1f);
                        else
                            ActiveSource.volume += Time.deltaTime / (_fadeDuration + 1f);

                        if (Mathf.Abs(ActiveSource.volume - _setVolume) < 0.01f)
                        {
                            ActiveSource.volume = _setVolume;
                            if (_mainActive)
                                _mainMaxVolume = _setVolume;
                            else
                                _secondaryMaxVolume = _setVolume;
                        }
                }
                // Only the main source is held to the interval; the secondary simply loops its
                // whole clip.
                if (_source.timeSamples < _currentInterval.SampleStartTime)
                {
                    _source.timeSamples = _currentInterval.SampleStartTime;
                }
                else if (_source.timeSamples > _currentInterval.SampleEndTime)
                {
                    // A queued State is applied only at the loop point; states without an interval
                    // keep the current range.
                    if (_playingState != State)
                    {
                        _playingState = State;
                        _currentInterval = StateToInterval(State) ?? _currentInterval;
                    }

                    _source.timeSamples = _currentInterval.SampleStartTime;
                }

            }
        }

        public void FadeToState(MusicState state, float time, float volume = 1f, float delay = 0f)
        {

            // Ambient while main is already active only retargets the volume, and SetVolume
            // ignores that while a crossfade runs. Any other call, including Ambient while the
            // secondary is active, starts a crossfade.
            if(state == MusicState.Ambient && _mainActive)
            {
                if(volume != _setVolume)
                    SetVolume(volume);
                return;
            }
            _fadeTimer = time;
            _fadeDuration = time;
            _delayTimer = delay;
            // Winning also restarts the secondary source after the delay.
            if (state == MusicState.Winning)
            {
                _secondarySource.PlayDelayed(delay);
            }

            // The volume becomes the max of the source about to become active, before the flag
            // flips.
            if (_mainActive)
                _secondaryMaxVolume = volume;
            else
                _mainMaxVolume = volume;

            _setVolume = volume;

            _mainActive = !_mainActive;
        }

        public void SetVolume(float volume)
        {
            // Requests made during a crossfade are dropped, not queued.
            if (_fadeTimer <= 0)
                _setVolume = volume;
        }
    }

    /// <summary>
    /// Assigned only in StartMusic.
    /// </summary>
    static MusicWrapper _musicWrapper;

    public static void StartMusic(MusicHandler.MusicState state)
    {
        if(_musicWrapper == null)
        {
            _musicWrapper = new MusicWrapper();
        }

        _musicWrapper.Play(state);
    }

    public static void FadeToState(MusicHandler.MusicState state, float time, float volume, float delay = 0)
    {
        if(_musicWrapper != null)
        {
            _musicWrapper.FadeToState(state, time, volume, delay);
        }
    }

    public static void SetVolume(float volume)
    {
        if(_musicWrapper != null)
        {
            _musicWrapper.SetVolume(volume);

        }
    }
    
}
