/*
 * Plays music and sound effects through three AudioSources: BG_Source for music, _audioSource for
 * effects and TickAudioSource for ticks. Other code reaches it through the static Instance set in
 * Awake, which also starts the menu music.
 */
using UnityEngine;

public class _SoundManager : MonoBehaviour
{
    public static _SoundManager Instance;

    private bool isSoundOn;

    public AudioSource _audioSource;

    public AudioSource BG_Source;

    public AudioSource TickAudioSource;

    [Header("BGMs")]
    [Space(10)]
    public AudioClip _gameplaySounds;
    public AudioClip MenuSounds;

    [Header("--------------------------")]
    [Header("SFXs")]
    [Space(10)]
    public AudioClip _buttonClickSound;
    public AudioClip _deathSound;
    public AudioClip _objectPickUp;
    public AudioClip _coinsPickIp;
    public AudioClip _SlideSound;
    public AudioClip _jumpSound;
    public AudioClip _flying;
    public AudioClip _hitCar;
    public AudioClip _WaterFall;
    public AudioClip _Running;
    public AudioClip _FallScreaming;
    public AudioClip tickSound;
    private void Awake()
    {
        // Overwritten by each Awake, so the last instance to wake is the one used.
        Instance = this;
        MenuSound();
    }

    public void Play_ButtonClick_Sound()
    {
        _audioSource.PlayOneShot(_buttonClickSound);
    }

    public void Play_LevelComplete_Sound()
    {
        // Stops the effects source, then sets the jump clip as its clip and plays it.
        _audioSource.Stop();
        _audioSource.clip = _jumpSound;
        _audioSource.Play();
    }

    public void Play_Gameplay_Sound()
    {
        BG_Source.clip = _gameplaySounds;
        BG_Source.Play();
    }

    public void Pause_Resume_GameplaySounds(bool isPaused)
    {
        // Mute silences without pausing, so the clips keep advancing; TickAudioSource is not muted
        // here.
        if (isPaused)
        {
            _audioSource.mute = true;
            BG_Source.mute = true;
        }
        else
        {
            _audioSource.mute = false;
            BG_Source.mute = false;
        }
    }

    public void JumpSound()
    {
        // Replacing the clip and calling Play restarts the source's own clip, whereas the
        // PlayOneShot effects can overlap each other.
        _audioSource.clip = _jumpSound;
        _audioSource.Play();
    }

    public void SlideSound()
    {
        _audioSource.clip = _SlideSound;
        _audioSource.Play();
    }

    public void DeathSound()
    {
        _audioSource.PlayOneShot(_deathSound);
    }

    public void FlyingSound()
    {
        _audioSource.PlayOneShot(_flying);
    }
    public void HitCarSound()
    {
        _audioSource.PlayOneShot(_hitCar);
    }
    public void ObjectPickUp()
    {
        _audioSource.PlayOneShot(_objectPickUp);
    }
    public void CoinPickUp()
    {
        _audioSource.PlayOneShot(_coinsPickIp);
    }
    public void FallingSound()
    {
        _audioSource.PlayOneShot(_FallScreaming);
    }
    public void WaterFall()
    {
        // Both clips start together as overlapping one-shots on the effects source.
        _audioSource.PlayOneShot(_FallScreaming);
        _audioSource.PlayOneShot(_WaterFall);
    }
    public void MenuSound()
    {
        // Swapping the clip and calling Play restarts the music from its beginning;
        // Play_Gameplay_Sound does the same with the gameplay clip.
        BG_Source.clip = MenuSounds;
        BG_Source.Play();
    }
    public void TickSound()
    {
        // Uses its own source, so ticks are not muted by Pause_Resume_GameplaySounds.
        TickAudioSource.PlayOneShot(tickSound);
    }
}
