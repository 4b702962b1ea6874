/*
 * Plays the gacha reveal's sound effects through one shared AudioSource: a looping build-up clip,
 * an opening clip and a per-rarity clip chosen from a table filled in the inspector. The source's
 * volume follows the sfx level pushed by VolumeController, from registration in Awake until
 * removal in OnDestroy.
 */
using UnityEngine;

public class GachaRevealAudioController : MonoBehaviour
{
	[System.Serializable]
	public class RarityAudioClip
	{
		/// <summary>
		/// Numeric values are compared with the integer rarity passed to GetRarityAudioClip, so
		/// they must stay equal to the rarity numbers callers use.
		/// </summary>
		public enum RarityAudioType
		{
			Others = 0,
			Rare = 3,
			Epic = 4,
			Legendary = 5
		}

		public RarityAudioType audioType;
		public AudioClip sfxClip;
	}
	
	public AudioSource generalAudio;
	
	public AudioClip revealLoopClip;
	public AudioClip revealOpenClip;
	private RarityAudioClip.RarityAudioType rarityAudioType;
	public  RarityAudioClip[] rarityAudioClips;
	
	void Awake()
	{
		Singleton<VolumeController>.Instance.RegisterVolumeController(SetVolume);
	}
	
	void OnDestroy()
	{
		Singleton<VolumeController>.Instance.RemoveVolumeController(SetVolume);
	}
	
	/// <summary>
	/// Only the sfx level is applied; musicVolume is not used.
	/// </summary>
	public void SetVolume(float sfxVolume, float musicVolume)
	{
		generalAudio.volume = sfxVolume;
	}
	
	
	/// <summary>
	/// Maps the int onto the enum member with the same numeric value, then returns the clip of the
	/// first table entry of that type, or null if no entry has it. Example: rarity 4 selects Epic
	/// and returns the first Epic entry's sfxClip.
	/// </summary>
	public AudioClip GetRarityAudioClip(int rarity)
	{
		foreach (int r in System.Enum.GetValues(typeof(RarityAudioClip.RarityAudioType)))
		{
			if (rarity == r) 
			{	
				rarityAudioType = (RarityAudioClip.RarityAudioType)r;
				break;
			}		
		}
		
		foreach (RarityAudioClip t in rarityAudioClips)
		{
			if (t.audioType == rarityAudioType)
			{
				return t.sfxClip;
			}
		}

		return null;
	}
	
	/// <summary>
	/// A null result from the lookup means nothing plays.
	/// </summary>
	public void PlayRaritySfx(int rarity)
	{
		AudioClip clip = GetRarityAudioClip(rarity);
		if (clip != null)
		{
			generalAudio.PlayOneShot(clip);
			generalAudio.loop = false;
		}
	}
	
	public void PlayLoopSfx()
	{
		generalAudio.PlayOneShot(revealLoopClip);
		generalAudio.loop = true;
	}

	public void PlayOpenSfx()
	{
		generalAudio.PlayOneShot(revealOpenClip);
		generalAudio.loop = false;
	}
}
