/*
 * Adds boss-specific clips (music, entry, defeat and secondary gun actions) to the enemy audio.
 */
using UnityEngine;

public class BossAudio : EnemyAudio {
	public AudioClip BossMusicClip;
	public AudioClip BossAppearClip;
	public AudioClip BossSecondaryGunOutClip; // gun magic out
	public AudioClip BossSecondaryGunInClip; // gun magic in
	public AudioClip BossSecondaryGunPreClip;
	public AudioClip BossSecondaryGunFireClip;
	public AudioClip BossDefeatClip;
}
