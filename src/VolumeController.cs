using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the music and sound-effect volumes (saved in PlayerPrefs) and pushes them to every
/// registered listener. Temporary mutes pass 0 to the listeners without changing the saved values.
/// </summary>
public class VolumeController : Singleton<VolumeController>
{
	public enum VolumeType { Music, Sfx }

	public delegate void SetVolumeDelegate(float sfxVolume, float musicVolume);

	SetVolumeDelegate listeners;
	bool sfxMuted;
	bool allMuted;

	float SfxLevel { get { return (sfxMuted || allMuted) ? 0f : GetVolume(VolumeType.Sfx); } }
	float MusicLevel { get { return allMuted ? 0f : GetVolume(VolumeType.Music); } }

	/// <summary>
	/// The listener is called at once with the current values.
	/// </summary>
	public void RegisterVolumeController(SetVolumeDelegate listener)
	{
		listeners += listener;
		listener(SfxLevel, MusicLevel);
	}

	public void RemoveVolumeController(SetVolumeDelegate listener)
	{
		listeners -= listener;
	}

	public float GetVolume(VolumeType type)
	{
		return PlayerPrefs.GetFloat(Key(type), 1f);
	}

	public void SetVolume(VolumeType type, float volume)
	{
		PlayerPrefs.SetFloat(Key(type), Mathf.Clamp01(volume));
		PlayerPrefs.Save();
		Notify();
	}

	public void MuteSFXTemporary() { sfxMuted = true; Notify(); }
	public void ResumeSFXTemporary() { sfxMuted = false; Notify(); }
	public void MuteAllTemporary() { allMuted = true; Notify(); }
	public void ResumeAllTemorary() { allMuted = false; Notify(); }

	/// <summary>
	/// Plays the source at the sound-effect volume; nothing plays while effects are muted.
	/// </summary>
	public void PlaySFX(AudioSource source)
	{
		if (source == null || SfxLevel <= 0f) {
			return;
		}
		source.volume = SfxLevel;
		source.Play();
	}

	public void PlaySFXDelayed(AudioSource source, float delay)
	{
		StartCoroutine(PlayAfter(source, delay));
	}

	IEnumerator PlayAfter(AudioSource source, float delay)
	{
		yield return new WaitForSeconds(delay);
		PlaySFX(source);
	}

	void Notify()
	{
		Utilities.SafelyExecuteMultiCastDelegateUsingReflection(listeners, SfxLevel, MusicLevel);
	}

	static string Key(VolumeType type)
	{
		return type == VolumeType.Music ? Constants.PlayerPrefKeys.MusicVolume : Constants.PlayerPrefKeys.SfxVolume;
	}
}
