/*
 * Central audio player that lives across scene loads and is reached through the static Instance.
 * One AudioSource plays the background track picked by eBGSoundSource and fades its volume through
 * iTween. The other plays one-shot effects picked by eEffectSoundSource. Volumes follow the saved
 * StaticVariables.iSoundStatus flag: effects play at 0 or 1, and music is capped at 0.5, or 0.25
 * during gameplay.
 */
using UnityEngine;

public class SoundsHandler : MonoBehaviour
{

    /// <summary>
    /// Awake sets this, so the instance that woke most recently is the one referenced.
    /// </summary>
    public static SoundsHandler Instance;

    [SerializeField]
    private AudioSource _BGSoundsource;
    [SerializeField]
    private AudioSource _EffectsSoundssource;
    public AudioClip[] _BGSounds;
    public AudioClip _ButtonSound;
    public AudioClip _LFSound;
    public AudioClip _LCSound;
    public AudioClip _LF_RESUMESound;
    public AudioClip _ArrowPull;
    public AudioClip[] _ArrowHit;
    public AudioClip _ArrowRelease;
    private float BGVolume = 0.5f;

    private eBGSoundSource mState = eBGSoundSource.NOSound;

    void Awake()
    {
        Instance = this;
        // Keeps the object alive through scene loads, so the music and Instance persist between
        // scenes.
        DontDestroyOnLoad(this);
        SetSoundOnAwake();
    }

    public void ChangeSoundState()
    {
        if (StaticVariables.iSoundStatus == 1)
        {
            StaticVariables.iSoundStatus = 0;
        }
        else
        {
            StaticVariables.iSoundStatus = 1;
        }
        // iSoundStatus is 0 or 1, so this mutes or unmutes effects, music and the global listener
        // together. Music comes back at its cap for the current track.
        _EffectsSoundssource.volume = StaticVariables.iSoundStatus;
        BGVolume = Mathf.Min(StaticVariables.iSoundStatus, mState == eBGSoundSource.GamePlay ? 0.25f : 0.5f);
        updateVolumeItween(BGVolume);
        AudioListener.volume = StaticVariables.iSoundStatus;
    }

    void SetSoundOnAwake()
    {
        _EffectsSoundssource.volume = StaticVariables.iSoundStatus;
        // At startup mState is still NOSound, so the 0.5 cap applies: status 1 gives 0.5 and
        // status 0 gives 0.
        BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 0.5f);
        updateVolumeItween(BGVolume);
    }

    public void OnChangeBGSound(eBGSoundSource mSource)
    {
        // Asking for the track already selected is ignored, so it is not restarted or faded in
        // again.
        if (mState == mSource) { return; }
        mState = mSource;
        if (mSource == eBGSoundSource.NOSound)
        {
            _BGSoundsource.Stop();
            return;
        }

        // The enum value indexes _BGSounds directly, so the array order must match the enum order.
        _BGSoundsource.clip = _BGSounds[(int)mSource];
        _BGSoundsource.Play();
        // Starting from volume 0 makes FadeVolumeOfBG raise the new track to BGVolume over 3
        // seconds.
        _BGSoundsource.volume = 0;

        BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 0.5f);
        // Gameplay music gets the lower cap, so with sound on it fades to 0.25 instead of 0.5.
        if (mSource == eBGSoundSource.GamePlay)
        {
            BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 0.25f);
        }
        FadeVolumeOfBG(false);
    }

    public void FadeVolumeOfBG(bool FadeOut)
    {
        float volume = 0.0f;

        if (FadeOut)
        {
            volume = 0.0f;
        }
        else
        {
            volume = BGVolume;
        }
        // The tween starts from the current volume, so fading out from 0.5 drops linearly to 0
        // over 3 s. A fade-out leaves the clip playing at volume 0.
        iTween.ValueTo(gameObject, iTween.Hash("from", _BGSoundsource.volume, "to", volume, "time", 3f, "easetype", iTween.EaseType.linear, "onupdate", "updateVolumeItween", "onupdatetarget", gameObject));
    }

    /// <summary>
    /// This is public because iTween invokes it by name as the onupdate callback.
    /// </summary>
    public void updateVolumeItween(float vl)
    {
        _BGSoundsource.volume = vl;
    }

    public void OnPlayEffect(eEffectSoundSource mEffects)
    {
        // Values with no case here play nothing.
        switch (mEffects)
        {
            case eEffectSoundSource.Button:
                {
                    PlayButtonSound();
                    break;
                }
            case eEffectSoundSource.LevelFail:
                {
                    PlayLevelFail();
                    break;
                }
            case eEffectSoundSource.LevelFailResume:
                {
                    PlayLevelFailResume();
                    break;
                }
            case eEffectSoundSource.LevelComplete:
                {
                    PlayLevelComplete();
                    break;
                }
            case eEffectSoundSource.ArrowHit:
                {
                    PlayArrowHit();
                    break;
                }
            case eEffectSoundSource.ArrowPull:
                {
                    PlayArrowPull();
                    break;
                }
            case eEffectSoundSource.ArrowRelease:
                {
                    PlayArrowRelease();
                    break;
                }
        }
    }

    void PlayButtonSound()
    {
        _EffectsSoundssource.PlayOneShot(_ButtonSound);
    }

    void PlayLevelComplete()
    {
        _EffectsSoundssource.PlayOneShot(_LCSound);
    }
    void PlayLevelFail()
    {
        _EffectsSoundssource.PlayOneShot(_LFSound);
    }

    void PlayLevelFailResume()
    {
        _EffectsSoundssource.PlayOneShot(_LF_RESUMESound);
    }

    void PlayArrowPull()
    {
        _EffectsSoundssource.PlayOneShot(_ArrowPull);
    }

    void PlayArrowRelease()
    {
        _EffectsSoundssource.PlayOneShot(_ArrowRelease);
    }
    void PlayArrowHit()
    {
        // The int overload excludes the maximum, so with three clips index is 0, 1 or 2.
        int index = Random.Range(0, _ArrowHit.Length);
        _EffectsSoundssource.PlayOneShot(_ArrowHit[index]);
    }

}
