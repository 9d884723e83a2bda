/*
 * Plays background music and sound effects through two AudioSources that are created lazily on one
 * persistent "AudioManager" object. The on/off flags are stored through PlayerSettingRW and
 * default to off when never saved, so effects stay silent and music stays muted until toggled.
 * Every effect call rechecks IsSoundOn. Music is controlled only through the bgm source's mute
 * flag: ToggleMusic and UnmuteBGM rederive it from the saved setting, while MuteBGM forces it on.
 */
using UnityEngine;

public static class AudioManager
{
    static AudioSource bgmSource;
    static AudioSource effectSource;

    public static bool IsSoundOn
    {
        get { return PlayerSettingRW.GetPlayerBoolValue("AudioManager.SoundOn", false); }
    }

    static bool IsMusicOn
    {
        get { return PlayerSettingRW.GetPlayerBoolValue("AudioManager.MusicOn", false); }
    }

    static AudioSource BGM
    {
        get
        {
            PrepareSources();
            return bgmSource;
        }
    }

    static void PrepareSources()
    {
        // Only bgmSource is tested, so effectSource is assumed to exist whenever bgmSource does.
        if (bgmSource == null)
        {
            var go = new GameObject("AudioManager");
            Object.DontDestroyOnLoad(go);
            bgmSource = go.AddComponent<AudioSource>();
            bgmSource.mute = !IsMusicOn;
            effectSource = go.AddComponent<AudioSource>();
        }
    }

    public static void ToggleMusic()
    {
        PlayerSettingRW.SetPlayerValue("AudioManager.MusicOn", !IsMusicOn);
        UnmuteBGM();
    }

    public static void ToogleSound()
    {
        PlayerSettingRW.SetPlayerValue("AudioManager.SoundOn", !IsSoundOn);
    }

    public static void PlayEffect(AudioClip clip)
    {
        PlayEffect(clip, 1);
    }

    public static void PlayEffect(AudioClip clip, float volume)
    {
        if (IsSoundOn)
        {
            PrepareSources();
            effectSource.PlayOneShot(clip, volume);
        }
    }

    public static void PlayEffect(AudioSource source)
    {
        if (IsSoundOn)
        {
            // Plays the caller's own source rather than the managed one, still subject to the
            // sound setting.
            source.Play();
        }
    }

    public static void MuteBGM()
    {
        BGM.mute = true;
    }

    public static void UnmuteBGM()
    {
        BGM.mute = !IsMusicOn;
    }

    public static void StopBGM()
    {
        BGM.Stop();
    }
}
