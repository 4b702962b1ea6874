using UnityEngine;

/// <summary>
/// Plays the effect's own sound when the effect is handed out.
/// </summary>
public class ParticleEffectAudioController : MonoBehaviour
{
	public void PlaySfx()
	{
		Singleton<VolumeController>.Instance.PlaySFX(GetComponent<AudioSource>());
	}
}
