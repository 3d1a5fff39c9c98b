using UnityEngine;

/// <summary>
/// Plays the player's one-shot sounds where they happen, following the sound setting.
/// </summary>
public class PlayerAudioManager : MonoBehaviour
{
    public AudioSource source;

    public void PlayBulletImpact(AudioClip clip, float volume, Vector3 position)
    {
        transform.position = position;
        source.mute = SetProxy.Instance.SoundMute;
        source.PlayOneShot(clip, volume);
    }
}
