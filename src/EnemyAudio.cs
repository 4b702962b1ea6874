/*
 * Inspector-set sound clips for one enemy, which EnemyAnimationController reads for running,
 * damage, melee, transformation and ranged weapon sounds.
 */
using System;
using UnityEngine;

public class EnemyAudio : MonoBehaviour 
{
	
	[Serializable]
	public class RangedWeaponClip
	{
		public enum AudioType 
		{
			None,
			MachineGun,
			Beam,
			Plasma,
			Shotgun,
			Mine
		}
		
		public AudioType audioType;
		/// <summary>
		/// A looping clip plays on the dedicated looping source; any other clip plays as a
		/// one-shot.
		/// </summary>
		public bool looping;
		public AudioClip clip;
	}
	
	public AudioClip[]			runClips;
	public AudioClip			damageClip;
	public AudioClip			deathClip;
	public AudioClip			meleeSwingClip;
	public AudioClip			transformToCarClip;
	public AudioClip			transformToRobotClip;
	public RangedWeaponClip[]	rangedWeaponClips;
}
