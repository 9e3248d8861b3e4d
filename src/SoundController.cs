/*
 * Runs the game's audio through a music loop source, an effects source and two looping special
 * sources. Music and effect volumes are kept as 0..1 fields and persisted through GameStatus. Most
 * public methods only set flags such as fadeOutLoop, fadeOutFx, fadeIn, startNewLoop and
 * volumeChanged. Update acts on those flags each frame: it steps fades, starts a queued loop once
 * the old one has faded out, and pushes new volumes onto the sources only when no fade or mute is
 * in progress. InitializeSoundManager must run before Start, because Start reads gameStatus to
 * restore the saved volumes.
 */
using System.Collections;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Target volumes in 0..1. Update copies them onto the sources when volumeChanged is set.
    /// </summary>
    private float fxVolume;
    private float musicVolume;

    private float currentFxVolume;
    private float currentMusicVolume;

    private bool fxOn;
    private bool musicOn;

    public AudioSource loopAudioSource;
    public AudioSource fxAudioSource;

    public AudioSource specialAudioSource;
    public AudioSource specialPowerAudioSource;

    private float fadeInTime;
    private float fadeOutTime;

    private bool fadeOutLoop;
    private bool fadeIn;
    /// <summary>
    /// Most recently loaded clip. StartLoopSound plays whatever is here, so a queued loop change
    /// plays the last clip loaded, not necessarily the one requested first.
    /// </summary>
    private Object loadedSound;
    private bool fadeOutComplete;
    private bool startNewLoop;
    /// <summary>
    /// Set by MuteAllSounds and cleared by ResumeAllSounds. While set, it halts fade-ins and blocks
    /// Update's volume push.
    /// </summary>
    private bool stopAllSounds;
    private bool fadeOutFx;
    /// <summary>
    /// False from StopSoundsWithFade until a fade-out finishes. AddFxSound plays nothing in
    /// between.
    /// </summary>
    private bool canStartSound;
    private bool volumeChanged;


    private GameStatus gameStatus;

    private void Start()
    {
        canStartSound = true;
        // Fade-in lasts 1 s and fade-out 0.5 s. Only FadeOutSound divides by its time.
        fadeInTime = 1f;
        fadeOutTime = 0.5f;
        // Reapplies the saved volumes and saves them again, which also sets volumeChanged so
        // Update pushes them to the sources.
        ChangeMusicState(gameStatus.gameSaves.musicVolume);
        ChangeFxState(gameStatus.gameSaves.fxVolume);
    }

    public void InitializeSoundManager(float _fxVolume, float _musicVolume)
    {
        gameStatus = GameController.current.GetGameStatus();

        fxVolume = currentFxVolume = _fxVolume;
        musicVolume = currentMusicVolume = _musicVolume;

        // A zero volume leaves the on flags unchanged.
        if (fxVolume > 0)
        {
            fxOn = true;
        }

        if (musicVolume > 0)
        {
            musicOn = true;
        }
    }

    public float GetMusicVolume()
    {
        return musicVolume;
    }

    public float GetFxVolume()
    {
        return fxVolume;
    }

    /// <summary>
    /// Adds a delta and clamps to 0..1. For example, 0.9 + 0.2 gives 1, and 0.1 - 0.3 gives 0. It
    /// does not save. Update applies the new value later.
    /// </summary>
    public void SetMusicVolume(float adjustPercent)
    {
        float newVolumeValue = musicVolume;
        newVolumeValue += adjustPercent;
        Debug.Log(newVolumeValue);

        if (newVolumeValue > 1)
        {
            newVolumeValue = 1;
        }

        if (newVolumeValue < 0)
        {
            newVolumeValue = 0;
        }

        volumeChanged = true;
        musicVolume = newVolumeValue;
    }

    public void SetFxVolume(float adjustPercent)
    {
        float newVolumeValue = fxVolume;
        newVolumeValue += adjustPercent;

        if (newVolumeValue > 1)
        {
            newVolumeValue = 1;
        }
        if (newVolumeValue <= 0)
        {
            newVolumeValue = 0;
        }

        volumeChanged = true;
        fxVolume = newVolumeValue;
    }

    /// <summary>
    /// Any value at or below 0 means off and is stored as 0. The result is saved to disk
    /// immediately.
    /// </summary>
    public void ChangeFxState(float value)
    {
        if (value <= 0)
        {
            fxVolume = 0;
            fxOn = false;
        }
        else
        {
            fxVolume = value;
            fxOn = true;
        }

        gameStatus.gameSaves.fxVolume = fxVolume;
        gameStatus.SaveGameStatus();

        volumeChanged = true;
    }

    public void ChangeMusicState(float value)
    {
        if (value <= 0)
        {
            musicVolume = 0;
            musicOn = false;
        }
        else
        {
            musicVolume = value;
            musicOn = true;
        }

        gameStatus.gameSaves.musicVolume = musicVolume;
        gameStatus.SaveGameStatus();

        volumeChanged = true;
    }

    private void Update()
    {
        // Fades are stepped first, so a fade-out that finishes this frame can start the queued
        // loop in the same Update.
        if (fadeOutLoop)
        {
            FadeOutSound(loopAudioSource, fadeOutTime);
        }

        if (fadeOutFx)
        {
            FadeOutSound(fxAudioSource, fadeOutTime);
        }

        if (fadeIn)
        {
            FadeInSound(loopAudioSource, fadeInTime);
        }

        // fadeOutComplete is set by any finished fade-out, including an effects fade-out.
        if (fadeOutComplete && startNewLoop)
        {
            fadeOutComplete = false;
            startNewLoop = false;
            fadeIn = true;
            StartLoopSound();
        }

        // Volume pushes wait until every fade and mute has ended, so a fade is never overwritten
        // midway. volumeChanged stays set until then.
        if (!fadeIn && !fadeOutLoop && !stopAllSounds && !fadeOutFx)
        {
            if (volumeChanged)
            {
                if (fxAudioSource)
                {
                    fxAudioSource.volume = fxVolume;
                }

                if (loopAudioSource)
                {
                    loopAudioSource.volume = musicVolume;
                }

                volumeChanged = false;
            }
        }
    }

    /// <summary>
    /// Resources.Load returns null for a missing asset rather than throwing, so callers must check
    /// the result. For example, ("Click", "Sounds") loads "Sounds/Click".
    /// </summary>
    public Object LoadSoundByName(string soundName, string folderName = "")
    {
        Object targetSound = null;

        if (folderName == string.Empty)
        {
            try
            {
                targetSound = Resources.Load(soundName, typeof(AudioClip));
            }
            catch
            {
                Debug.Log("Error loading " + soundName);
            }
        }
        else
        {
            try
            {
                targetSound = Resources.Load(folderName + "/" + soundName, typeof(AudioClip));
            }
            catch
            {
                Debug.Log("Error loading texture " + soundName + " in folder " + folderName);
            }
        }

        return targetSound;
    }

    public void AddLoopSound(GameObject soundHolder, string sound, bool _fadeIn = true, bool loop = true)
    {
        try
        {
            loadedSound = LoadSoundByName(sound, "Sounds");
            // The source is created on first use on the given holder and then reused by later
            // calls.
            if (loopAudioSource == null)
            {
                loopAudioSource = soundHolder.AddComponent<AudioSource>();
            }

            // Every new loop starts silent. While muted, the volume is left alone.
            if (!stopAllSounds)
            {
                loopAudioSource.volume = 0;
            }

            if (!_fadeIn)
            {
                volumeChanged = true;
                StartLoopSound(loop);
            }
            else
            {
                // A loop is already playing, so this only queues the change. Update fades it out,
                // then plays loadedSound and fades that in.
                if (loopAudioSource.isPlaying)
                {
                    fadeOutLoop = true;
                    fadeOutComplete = false;
                    startNewLoop = true;
                }
                else
                {
                    loopAudioSource.volume = 0;
                    fadeIn = true;
                    StartLoopSound(loop);
                }
            }
        }
        catch
        {
            Debug.Log("something is wrong with " + loadedSound.name);
        }

    }

    /// <summary>
    /// Adds a special sound
    /// </summary>
    public void AddSpecialSound(GameObject soundHolder, string sound)
    {
        loadedSound = LoadSoundByName(sound, "Sounds");
        if (specialAudioSource == null)
        {
            specialAudioSource = soundHolder.AddComponent<AudioSource>();
        }

        if (!stopAllSounds)
        {
            specialAudioSource.volume = 0;
        }

        // Starts at volume 0 unless muted. The caller raises it through SetVolumeOnSpecialSound.
        specialAudioSource.clip = (AudioClip)loadedSound;
        specialAudioSource.loop = true;
        specialAudioSource.playOnAwake = true;
        specialAudioSource.Play();
    }
    public void AddSpecialPowerSound(GameObject soundHolder, string sound)
    {
        loadedSound = LoadSoundByName(sound, "Sounds");
        if (specialPowerAudioSource == null)
        {
            specialPowerAudioSource = soundHolder.AddComponent<AudioSource>();
        }

        if (!stopAllSounds)
        {
            specialPowerAudioSource.volume = 0;
        }

        // Starts silent unless muted. The caller raises it through SetVolumeOnSpecialPowerSound.
        specialPowerAudioSource.clip = (AudioClip)loadedSound;
        specialPowerAudioSource.loop = true;
        specialPowerAudioSource.playOnAwake = true;
        specialPowerAudioSource.Play();
    }
    public void SetVolumeOnSpecialSound(float value)
    {
        specialAudioSource.volume = value;
    }

    public void SetVolumeOnSpecialPowerSound(float value)
    {
        specialPowerAudioSource.volume = value;
    }

    public void AddFxSound(GameObject soundHolder, string _sound, bool loop = false)
    {
        Object fx = LoadSoundByName(_sound, "Sounds");

        if (fx == null)
        {
            // Execution continues after this log. The clip is still handed to the source below.
            Debug.LogError("nu exista sunetu Sounds/" + _sound);
        }
        try
        {
            if (canStartSound)
            {
                if (fxAudioSource == null)
                {
                    fxAudioSource = soundHolder.AddComponent<AudioSource>();
                }

                if (!stopAllSounds)
                {
                    fxAudioSource.volume = fxVolume;
                }

                if (!loop)
                {
                    // PlayOneShot lets several effects overlap on one source. The loop branch
                    // instead replaces the source's clip.
                    fxAudioSource.PlayOneShot((AudioClip)fx, fxAudioSource.volume);
                }
                else
                {
                    fxAudioSource.clip = (AudioClip)fx;
                    fxAudioSource.loop = true;
                    fxAudioSource.playOnAwake = true;
                    fxAudioSource.Play();
                }
            }
        }
        catch
        {
            Debug.Log("something is wrong with " + fx.name);
        }
    }

    private void StartLoopSound(bool loop = true)
    {
        loopAudioSource.clip = (AudioClip)loadedSound;
        loopAudioSource.loop = loop;
        loopAudioSource.playOnAwake = true;
        loopAudioSource.Play();
    }

    public void StopSoundsWithFade()
    {
        // Blocks new effects until FadeOutSound finishes and sets canStartSound back to true.
        canStartSound = false;
        if (loopAudioSource != null)
        {
            fadeOutLoop = true;
        }
        if (fxAudioSource != null)
        {
            fadeOutFx = true;
        }

    }

    /// <summary>
    /// Pauses rather than stops, so ResumeAllSounds can restart the same clips. Both sources must
    /// already exist.
    /// </summary>
    public void MuteAllSounds()
    {
        stopAllSounds = true;
        loopAudioSource.volume = 0;
        if (loopAudioSource.isPlaying)
        {
            loopAudioSource.Pause();
        }
        fxAudioSource.volume = 0;
        if (fxAudioSource.isPlaying)
        {
            fxAudioSource.Pause();
        }
    }

    public void StopAllSounds()
    {
        try
        {
            if (loopAudioSource != null)
            {
                loopAudioSource.volume = 0;
                if (loopAudioSource.isPlaying)
                {
                    loopAudioSource.Stop();
                    // The clip is cleared only when the loop was playing.
                    loopAudioSource.clip = null;
                }
            }
            // Any exception from the effects source, for example when it was never created, is
            // swallowed by the empty catch.
            fxAudioSource.volume = 0;
            if (fxAudioSource.isPlaying)
            {
                fxAudioSource.Stop();
            }
        }
        catch
        {

        }
    }

    public void ResumeAllSounds()
    {
        // Acts only after MuteAllSounds, and restores the stored volumes.
        if (stopAllSounds)
        {
            stopAllSounds = false;
            loopAudioSource.volume = musicVolume;
            loopAudioSource.Play();

            fxAudioSource.volume = fxVolume;
            fxAudioSource.Play();
        }
    }

    /// <summary>
    /// Linear fade of deltaTime / fadeTime per frame. At 60 fps with 0.5 s that is about 0.033 per
    /// frame, so a full-volume source reaches the 0.1 floor in roughly 27 frames and then snaps to
    /// 0.
    /// </summary>
    private void FadeOutSound(AudioSource targetAudioSource, float fadeTime)
    {
        if (targetAudioSource != null)
        {
            if (targetAudioSource.volume > 0.1)
            {
                // A zero deltaTime, for example at time scale 0, would stall the fade, so a fixed
                // 0.02 step is used instead.
                if (Time.deltaTime == 0)
                {
                    targetAudioSource.volume -= (0.02f) / fadeTime;
                }
                else
                {
                    targetAudioSource.volume -= (Time.deltaTime) / fadeTime;
                }
            }
            else
            {
                canStartSound = true;
                targetAudioSource.volume = 0;
                fadeOutComplete = true;
                if (targetAudioSource == loopAudioSource)
                {
                    fadeOutLoop = false;
                }
                else if (targetAudioSource == fxAudioSource)
                {
                    fadeOutFx = false;
                }
            }
        }
    }

    /// <summary>
    /// Rises by deltaTime per frame and ignores fadeTime, so a music volume of 0.6 takes about 0.6
    /// s. The fade ends as soon as the source reaches its target, or at once if muted.
    /// </summary>
    private void FadeInSound(AudioSource targetAudioSource, float fadeTime)
    {
        float audioSourceMaxVolume;
        if (targetAudioSource == loopAudioSource)
        {
            audioSourceMaxVolume = musicVolume;
        }
        else
        {
            audioSourceMaxVolume = fxVolume;
        }

        if (!stopAllSounds)
        {
            if (targetAudioSource.volume < audioSourceMaxVolume)
            {
                targetAudioSource.volume += (Time.deltaTime);
            }
            else
            {
                fadeIn = false;
            }
        }
        else
        {
            fadeIn = false;
        }
    }

    /// <summary>
    /// Coroutine that the caller must start. It always fades to 1, ignoring fxVolume, over fadeTime
    /// seconds.
    /// </summary>
    public IEnumerator FadeInSoundEffect(AudioSource targetAudioSource, float fadeTime)
    {
        targetAudioSource.volume = 0;
        targetAudioSource.Play();

        float audioSourceMaxVolume = 1f;

        while (targetAudioSource.volume < audioSourceMaxVolume)
        {
            targetAudioSource.volume += (Time.deltaTime) / fadeTime;
            yield return null;
        }
    }

    public void StopFxSounds()
    {
        if( fxAudioSource != null)
        {
            fxAudioSource.Stop();
        }
    }

    public void StopMusic()
    {
        if (loopAudioSource != null)
        {
            loopAudioSource.Stop();
        }

    }

    /// <summary>
    /// Only sets the flag. Update performs the fade over the following frames.
    /// </summary>
    public void FadeOutLoop()
    {
        fadeOutLoop = true;
    }

    public void FadeInLoop()
    {
        fadeIn = true;
    }
}
