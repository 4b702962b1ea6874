/*
 * Plays named UI sounds through one AudioSource that it adds to its own object in Awake. Clips are
 * looked up by name in AudioDatas, one-shots play over whatever is running, and PlayLoop swaps in
 * a looping clip. Registering with VolumeController lets sound-effect volume changes reach both
 * this source and NGUI, and the registration is removed on destroy.
 */
using UnityEngine;

public class UISceneAudioController : MonoBehaviour
{
    public AudioData[] AudioDatas;

    public AudioSource GeneralAudio;

    private void Awake()
    {
        // Any source assigned in the inspector is replaced by the new one.
        GeneralAudio = gameObject.AddComponent<AudioSource>();
        Singleton<VolumeController>.Instance.RegisterVolumeController(new VolumeController.SetVolumeDelegate(SetVolume));
    }

    private void OnDestroy()
    {
        Singleton<VolumeController>.Instance.RemoveVolumeController(new VolumeController.SetVolumeDelegate(SetVolume));
    }

    public void SetVolume(float sfxVolume, float musicVolume)
    {
        GeneralAudio.volume = sfxVolume;
        // The same sound-effect volume also sets NGUI's global sound volume.
        NGUITools.soundVolume = sfxVolume;
    }

    public AudioClip GetClip(string name)
    {
        // The first entry with a matching name wins; null is returned when none matches.
        foreach (AudioData audioData in AudioDatas)
        {
            if (audioData.name == name)
            {
                return audioData.clip;
            }
        }
        return null;
    }

    public void PlayOneShot(AudioClip clip)
    {
        if (clip != null)
        {
            // Clears the loop flag only when nothing is playing, so a running PlayLoop clip keeps looping.
            if (!GeneralAudio.isPlaying) GeneralAudio.loop = false;
            GeneralAudio.PlayOneShot(clip);
        }
    }

    public void PlayLoop(AudioClip clip)
    {
        if (clip != null)
        {
            // Replaces the current clip and plays it from the start with looping on, until Stop is
            // called.
            GeneralAudio.loop = true;
            GeneralAudio.clip = clip;
            GeneralAudio.Play();
        }
    }

    public void Stop()
    {
        GeneralAudio.Stop();
    }
}
