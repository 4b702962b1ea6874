/*
 * Plays slash and slow-motion sounds and changes the global time scale for a whirlwind move.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class whirlwindAudio : MonoBehaviour
{
	public AudioClip EnterSloMoSoundClip;
	public AudioClip SlashSoundClip;
	public bool SlowMo = true;
	public float SloMoTimeScale = 0.5f;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void PlaySwingBladeSwooshAudio()
	{
		if (SlashSoundClip != null)
		{
			audio.clip = SlashSoundClip;
			audio.Play();
		}
	}

	void StartWhirlwindSloMo()
	{
		if (SlowMo)
		{
			if (EnterSloMoSoundClip != null)
			{
				audio.clip = EnterSloMoSoundClip;
				audio.Play();
			}
			// Time.timeScale is global, so all scaled time slows; 0.5 halves speed until
			// StopWhirlwindSloMo restores 1.
			Time.timeScale = SloMoTimeScale;
		}
	}

	void StopWhirlwindSloMo()
	{
		if (SlowMo)
		{
			Time.timeScale = 1f;
		}
	}
}
