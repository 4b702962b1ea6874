/*
 * Optional per-character clips replacing the controller's jump, footstep and car-form sounds.
 */
using UnityEngine;

public class PlayerAudioOverrides : MonoBehaviour
{
    public AudioClip jumpingClip;
    public AudioClip[] runStepsClips;
	public AudioClip[] altFormRunClips;
}
