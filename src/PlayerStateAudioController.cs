/*
 * Plays one-shot success and defeat clips on a shared AudioSource. The source's volume follows the
 * sound-effects level from VolumeController, and the music level is ignored.
 */
#region

using UnityEngine;

#endregion

public class PlayerStateAudioController : MonoBehaviour
{
    public AudioSource generalAudio;

    public AudioClip successClip;
    public AudioClip defeatClip;

    void Awake()
    {
        // The volume callback is registered only when an AudioSource is assigned, but OnDestroy
        // removes it either way.
        if (generalAudio != null)
        {
           
            Singleton<VolumeController>.Instance.RegisterVolumeController(SetVolume);
        }
    }

    public void SetVolume(float sfxVolume, float musicVolume)
    {
        generalAudio.volume = sfxVolume;
    }

    void OnDestroy()
    {
	
         Singleton<VolumeController>.Instance.RemoveVolumeController(SetVolume);
    }

    public void OnDefeated()
    {
        if (defeatClip != null)
        {
            generalAudio.PlayOneShot(defeatClip);
        }
    }

    public void OnAchieved()
    {
        if (successClip != null)
        {
            generalAudio.PlayOneShot(successClip);
        }
    }
}
