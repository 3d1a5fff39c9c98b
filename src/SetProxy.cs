/// <summary>
/// Settings front end, registered as Instance by its constructor; its properties pass straight
/// through to a Set, so every change is stored. SetBackGroundMusic copies the music flag onto the
/// background source, and SetButtonSound copies the sound flag onto each source in the manager's
/// list. The flags reach the audio only when these two are called.
/// </summary>
public class SetProxy
{
    public static SetProxy Instance;

    private Set set;

    public SetProxy()
    {
        Instance = this;
        this.set = new Set();
    }

    public bool MusicMute
    {
        get
        {
            return set.MusicMute;
        }
        set
        {
            set.MusicMute = value;
        }
    }

    public bool SoundMute
    {
        get
        {
            return set.SoundMute;
        }
        set
        {
            set.SoundMute = value;
        }
    }

    public float Sensitivity
    {
        get
        {
            return set.Sensitivity;
        }
        set
        {
            set.Sensitivity = value;
        }
    }

    public int ShowRateNum
    {
        get
        {
            return set.ShowRateNum;
        }
        set
        {
            set.ShowRateNum = value;
        }
    }
    

    public void SetBackGroundMusic()
    {
        AudioSourceManager.Instance.BgmAudioSource.mute = MusicMute;
    }

    public void SetButtonSound()
    {
        for (int i = 0; i < AudioSourceManager.Instance.audioSources.Count; i++)
        {
            AudioSourceManager.Instance.audioSources[i].mute = SoundMute;
        }
    }
}
