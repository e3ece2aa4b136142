/*
 * Plays the game's sound effects, looping music and crowd noise through a static facade. Each
 * public method lazily builds an AudioWrapper for a named AudioSetting found in PRDatabase, caches
 * it in a static field and reuses it on later calls. One-shot effects play at volume 1 without
 * looping. Music and audience loop and are driven by VolumeState presets, which fade them to a
 * target level over a duration of 2 and start playback first when it is not running.
 */
using UnityEngine;

using RenvaTra.Audio;
using RenvaTra.ObjectPooling;
using RenvaTra.ProgrammableResource;

public static class GameAudio 
{
    private static AudioWrapper _audioTackle;
    private static AudioWrapper _audioShortPass;
    private static AudioWrapper _audioMusic;
    private static AudioWrapper _audioStar;
    private static AudioWrapper _audioCheering;
    private static AudioWrapper _audioLongPass;
    private static AudioWrapper _audioMove;
    private static AudioWrapper _audioShoot;
    private static AudioWrapper _audioMoveWithBall;
    private static AudioWrapper _audioAudience;
    private static AudioWrapper _audioRefereeGoal;
    private static AudioWrapper _audioReferee;

    public static void Cheering()
    {
        _audioCheering = CreateOrSelectAudio( _audioCheering, "Cheering" );
        _audioCheering.Play( 0, 1, false );
    }

    /// <summary>
    /// Returns the given wrapper, or a new one for pName when it is null. The argument is passed by
    /// value, so callers must store the result back into their field for the cache to work.
    /// </summary>
    private static AudioWrapper CreateOrSelectAudio( AudioWrapper pAudio, string pName )
    {
        if ( pAudio == null ) pAudio = new AudioWrapper( pName );
        return pAudio;
    }

    /// <summary>
    /// Preset levels: OFF fades to 0, LOW fades to 0.2 for music and 0.3 for the audience, and MAX
    /// fades to 1.
    /// </summary>
    public enum VolumeState
    {
        OFF,
        LOW,
        MAX
    }

    public static void MusicVolume( VolumeState pState )
    {
        switch ( pState ) 
        {
            case VolumeState.OFF:
                Music( 0, 2 );
                break;
            case VolumeState.LOW:
                Music( .2f, 2 );
                break;
            case VolumeState.MAX:
                Music( 1, 2 );
                break;
        }
    }

    /// <summary>
    /// Fade needs a live source, so playback is started first, looping at volume 1. Later calls
    /// while it plays only retarget the fade: for example, MusicVolume(LOW) and then MAX fades the
    /// same loop from 0.2 up to 1.
    /// </summary>
    private static void Music( float pVolume, float pDuration = 2 )
    {
        if ( _audioMusic == null ) _audioMusic = CreateOrSelectAudio( _audioMusic, "Music Loop" );
        if ( !_audioMusic.isPlaying ) _audioMusic.Play( 0, 1, true );
        _audioMusic.Fade( pVolume, pDuration );
    }

    public static void AudienceState( VolumeState pState )
    {
        switch ( pState ) 
        {
            case VolumeState.OFF:
                Audience( 0, 2 );
                break;
            case VolumeState.LOW:
                Audience( .3f, 2 );
                break;
            case VolumeState.MAX:
                Audience( 1, 2 );
                break;
        }
    }

    private static void Audience( float pVolume, float pDuration = 2 )
    {
        _audioAudience = CreateOrSelectAudio( _audioAudience, "Audience" );
        // The audience loop starts at volume 0, so its first AudienceState call ramps the crowd in
        // from silence instead of starting at full volume.
        if ( !_audioAudience.isPlaying ) _audioAudience.Play( 0, 0, true );
        _audioAudience.Fade( pVolume, pDuration );
    }

    public static void Referee( float pDelay = 0 )
    {
        _audioReferee = CreateOrSelectAudio( _audioReferee, "Referee" );
        _audioReferee.Play( pDelay, 1, false );
    }

    public static void RefereeGoal( float pDelay = 0 )
    {
        _audioRefereeGoal = CreateOrSelectAudio( _audioRefereeGoal, "RefereeGoal" );
        _audioRefereeGoal.Play( pDelay, 1, false );
    }

    public static void Tackle()
    {
        _audioTackle = CreateOrSelectAudio( _audioTackle, "Tackle" );
        _audioTackle.Play( 0, 1, false );
    }

    public static void RecieveTackle() { Tackle(); }

    public static void ShortPass()
    {
        _audioShortPass = CreateOrSelectAudio( _audioShortPass, "ShortPass" );
        _audioShortPass.Play( 0, 1, false );
    }

    public static void LongPass()
    {
        _audioLongPass = CreateOrSelectAudio( _audioLongPass, "LongPass" );
        _audioLongPass.Play( 0, 1, false );
    }

    public static void Shoot()
    {
        _audioShoot = CreateOrSelectAudio( _audioShoot, "Shoot" );
        _audioShoot.Play( 0, 1, false );
    }

    public static void Move()
    {
        _audioMove = CreateOrSelectAudio( _audioMove, "Move" );
        _audioMove.Play( 0, 1, false );
    }

    public static void MoveWithBall()
    {
        _audioMoveWithBall = CreateOrSelectAudio( _audioMoveWithBall, "MoveWithBall" );
        _audioMoveWithBall.Play( 0, 1, false );
    }

    /// <summary>
    /// Wraps one AudioSetting looked up by its name and remembers the AudioSource of its latest
    /// playback.
    /// </summary>
    private class AudioWrapper
    {
        protected AudioSetting _setting;
        protected AudioSource _source;
        protected AudioFade _fade;

        public AudioWrapper( string pId ) 
        {
            _setting = PRDatabase.GetFirstAttribute<AudioSetting>( ( p ) => p.name == pId );
        }

        public void Play( float pDelay = 0, float pVolume = 1, bool pLoop = false )
        {
            // Each Play replaces the stored source, so isPlaying and Fade act only on the most
            // recent playback of this setting.
            _source = _setting.Play( pDelay, pVolume );
            _source.loop = pLoop;
        }

        public void Fade( float pVolume, float pDuration )
        {
            // Works on the stored source, so it needs a prior Play. It reuses the AudioFade
            // already on that source's GameObject, adding one the first time.
            _source.gameObject.GetOrAddComponent<AudioFade>().FadeTo( pVolume, pDuration );
        }

        /// <summary>
        /// False before the first Play, as well as after playback stops.
        /// </summary>
        public bool isPlaying { get { return _source != null && _source.isPlaying; } }
    }
}
