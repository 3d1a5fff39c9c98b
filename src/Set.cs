/*
 * Audio and control settings kept in storage. The constructor loads the music and sound mute
 * flags, the sensitivity and ShowRateNum, falling back to Data defaults or 0, and each setter
 * writes the new value back.
 */
using UnityEngine;

public class Set
{
    public const string CONST_MUSIC = "CONST_MUSIC";
    public const string CONST_SOUND = "CONST_SOUND";
    public const string CONST_SENSITIVITY = "CONST_SENSITIVITY";
    public const string CONST_SHOWRATENUM = "CONST_SHOWRATENUM";

    bool musicMute;
    bool soundMute;
    float sensitivity;
    int showRateNum;

    public Set()
    {
        this.musicMute=UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_MUSIC, Data.SetMusicMute);
        this.soundMute = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_SOUND, Data.SetSoundMute);
        // Sensitivity defaults to 0.08 and ShowRateNum to 0 when nothing is stored.
        this.sensitivity = UitlPlayerPrefabs.PlayerPrefs.GetFloat(CONST_SENSITIVITY, Data.Sensitivity);
        this.showRateNum = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_SHOWRATENUM, 0);
    }

    public bool MusicMute
    {
        get
        {
            return this.musicMute;
        }
        // The mute flags are stored only when they change; sensitivity and ShowRateNum are stored
        // on every assignment.
        set{
            if (musicMute != value)
            {
                musicMute = value;
                UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_MUSIC, value);
            }
        }
    }

    public bool SoundMute
    {
        get
        {
            return this.soundMute;
        }
        set
        {
            if (soundMute != value)
            {
                soundMute = value;
                UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_SOUND, value);
            }
        }
    }

    public float Sensitivity
    {
        get
        {
            return this.sensitivity;
        }
        set{
            this.sensitivity = value;
            UitlPlayerPrefabs.PlayerPrefs.SetFloat(CONST_SENSITIVITY, value);
        }
    }

    public int ShowRateNum
    {
        get
        {
            return this.showRateNum;
        }
        set
        {
            this.showRateNum = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_SHOWRATENUM, showRateNum);
        }
    }
}
