using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the menu and game sounds by name. Only the surviving GameRoot calls Init, which sets
/// Instance and creates the button and music sources with the saved mute flags.
/// </summary>
public class AudioSourceManager : MonoBehaviour
{
    public static AudioSourceManager Instance;

    public AudioClip[] clips;

    [HideInInspector]
    public List<AudioSource> audioSources;
    [HideInInspector]
    public AudioSource ButtonAudioSoure;
    [HideInInspector]
    public AudioSource BgmAudioSource;

    public void Init(bool musicMute, bool soundMute)
    {
        Instance = this;
        audioSources = new List<AudioSource>();
        ButtonAudioSoure = gameObject.AddComponent<AudioSource>();
        ButtonAudioSoure.mute = soundMute;
        BgmAudioSource = gameObject.AddComponent<AudioSource>();
        BgmAudioSource.mute = musicMute;
        AddSource(ButtonAudioSoure);
    }

    /// <summary>
    /// Registered sources follow the sound setting (SetProxy.SetButtonSound).
    /// </summary>
    public void AddSource(AudioSource source)
    {
        audioSources.Add(source);
    }

    public void PlayButtonSound(string clipName)
    {
        ButtonAudioSoure.PlayOneShot(GetClip(clipName));
    }

    public void PlayGameSound(string clipName)
    {
        ButtonAudioSoure.PlayOneShot(GetClip(clipName));
    }

    public void PlayBackGroundMusic(string clipName)
    {
        BgmAudioSource.clip = GetClip(clipName);
        BgmAudioSource.Play();
    }

    AudioClip GetClip(string clipName)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == clipName)
            {
                return clips[i];
            }
        }
        return null;
    }
}
