using UnityEngine;

public class SpecialAttackComboFX : MonoBehaviour {

    public AudioClip SoundClip;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Needs an AudioSource on this object; with no clip set, nothing plays.
    /// </summary>
    void PlaySoundFX()
    {
        if (SoundClip != null)
        {
            audio.clip = SoundClip;
            audio.Play();
        }
    }

}
