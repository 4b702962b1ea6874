/*
 * Drives a second animator and a second pair of IK components for a boss's secondary weapon,
 * alongside the base enemy animation. Secondary-slot trigger calls set the same animator trigger
 * on both animators and play clips from the boss audio. Using the secondary weapon sets a target
 * IK weight for five seconds, and UpdateIK eases both secondary solvers toward that weight each
 * unpaused frame and runs them explicitly. InitIK must run before the trigger methods, because it
 * fetches the boss audio they read.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class BossAnimationController : EnemyAnimationController {
	/// <summary>
	/// Fraction of the gap to the target weight closed on each unpaused frame; from 0 toward 1 the
	/// weight goes 0.2, 0.36, 0.488 and so on.
	/// </summary>
	private const float IKTargetWeightFadeFactor2 = 0.2f;
	public Animator botAnimator2;
	public FABRIK botFabrikIK2;
	public AimIK botAimIK2;
	
	/// <summary>
	/// Target weight, 0 or 1, that both secondary solvers ease toward; IKTargetTimer2 counts down
	/// the seconds until it drops back to 0.
	/// </summary>
	private float IKTargetWeight2;
	private float IKTargetTimer2;

	public Transform SecondaryHandTarget;
	public Transform SecondaryAimTarget;
	private bool secondaryWeaponRaised = false;
	/// <summary>
	/// When true, TriggerLowerRangedWeapon leaves a raised secondary weapon up.
	/// </summary>
	public bool leaveSecondaryWeaponRaised = false;
	
	private BossAudio bossAudio;

	public override void SetDirection(float direction) {
		base.SetDirection(direction);
		// The second animator only receives the direction while its object is active in the
		// hierarchy.
		if(botAnimator2 != null && botAnimator2.gameObject.activeInHierarchy) {
			botAnimator2.SetFloat("direction", direction);
		}
	}

	protected override void InitIK() {
		IKTargetWeight2 = 0f;
		IKTargetTimer2 = 0f;
		base.InitIK();
		if(botFabrikIK2 != null) {
			botFabrikIK2.GetIKSolver().SetIKPositionWeight(IKTargetWeight2);
		}
		if(botAimIK2 != null) {
			botAimIK2.GetIKSolver().SetIKPositionWeight(IKTargetWeight2);
		}
		// Null when enemyAudio is not a BossAudio; the trigger methods below read clips from it
		// without a check.
		bossAudio = enemyAudio as BossAudio;
	}

	protected override void RefreshIKNodes() {
		base.RefreshIKNodes();

		if(botFabrikIK2 != null) {
			// Disabling the components stops them from updating on their own, so only the explicit
			// solver calls in UpdateIK move them.
			botFabrikIK2.Disable();
		}
		
		if(botAimIK2 != null) {
			botAimIK2.Disable();
		}
		
		// If the primary reference points at the secondary component, it is replaced by the last
		// other FABRIK found under botAnimator; if there is none, it stays as it is.
		if(botFabrikIK != null && botFabrikIK == botFabrikIK2) {
			Debug.Log("Fixing primary weapon FABRIK component");
			FABRIK[] components = botAnimator.GetComponentsInChildren<FABRIK>();
			foreach(FABRIK setIK in components) {
				if (setIK != botFabrikIK2) {
					botFabrikIK = setIK;
				}
			}
		}
		
		if(botAimIK != null && botAimIK == botAimIK2) {
			Debug.Log("Fixing primary weapon AimIK component");
			AimIK[] components = botAnimator.GetComponentsInChildren<AimIK>();
			foreach(AimIK setIK in components) {
				if (setIK != botAimIK2) {
					botAimIK = setIK;
				}
			}
		}
	}

	protected override void UpdateIK() {
		base.UpdateIK();
		if (IKTargetTimer2 > 0) {
			IKTargetTimer2 -= Time.deltaTime;
			// Once the five seconds run out, the target falls to 0 and the weight eases back out.
			if(IKTargetTimer2 <= 0) {
				IKTargetWeight2 = 0f;
			}
		}
		
		// second gun
		if(botFabrikIK2 != null && SecondaryHandTarget != null) {
			var ikSolver = botFabrikIK2.GetIKSolver();
			// this is designed specifically for 60fps
			if(!Singleton<TimeScaler>.Instance.Paused()) {
				// Computes new weight = old × 0.8 + target × 0.2. While paused the weight holds,
				// but the target position is still set and solved.
				ikSolver.SetIKPositionWeight(ikSolver.GetIKPositionWeight() * (1f - IKTargetWeightFadeFactor2) + IKTargetWeight2 * IKTargetWeightFadeFactor2);
			}
			ikSolver.SetIKPosition(SecondaryHandTarget.position);
			ikSolver.Update();
		}
		if(botAimIK2 != null && SecondaryAimTarget != null) {
			var ikSolver = botAimIK2.GetIKSolver();
			// this is designed specifically for 60fps
			if(!Singleton<TimeScaler>.Instance.Paused()) {
				ikSolver.SetIKPositionWeight(ikSolver.GetIKPositionWeight() * (1f - IKTargetWeightFadeFactor2) + IKTargetWeight2 * IKTargetWeightFadeFactor2);
			}
			ikSolver.IKPosition = SecondaryAimTarget.position;
			ikSolver.Update();
		}
	}

	public override void TriggerUseRangedWeapon(EnemyWeaponSlot slot) {
		base.TriggerUseRangedWeapon(slot);
		
		if(slot == EnemyWeaponSlot.Secondary) {
			// Only a use made while the target is not 1 starts the timer and plays the pre clip.
			// Further uses within the five seconds neither extend the timer nor replay the clip.
			if(IKTargetWeight2 != 1) {
				IKTargetWeight2 = 1f;
				IKTargetTimer2 = 5f;

				if(bossAudio.BossSecondaryGunPreClip != null) {
					generalAudio.PlayOneShot(bossAudio.BossSecondaryGunPreClip);
				}
			}
		}
	}

	public override void TriggerRaiseRangedWeapon(EnemyWeaponSlot slot) {
		base.TriggerRaiseRangedWeapon(slot);
		
		if(slot == EnemyWeaponSlot.Secondary) {
			// The flag stops repeated raise calls from re-triggering the animation and the sound.
			if(!secondaryWeaponRaised) {
				secondaryWeaponRaised = true;
				botAnimator.SetTrigger("secondaryGunOUT");
				if(botAnimator2 != null) {
					botAnimator2.SetTrigger("secondaryGunOUT");
				}
				
				if(bossAudio.BossSecondaryGunOutClip != null) {
					generalAudio.PlayOneShot(bossAudio.BossSecondaryGunOutClip);
				}
			}
		}
	}

	public override void TriggerLowerRangedWeapon(EnemyWeaponSlot slot) {
		base.TriggerLowerRangedWeapon(slot);
		
		if(slot == EnemyWeaponSlot.Secondary) {
			if(secondaryWeaponRaised && !leaveSecondaryWeaponRaised) {
				secondaryWeaponRaised = false;
				botAnimator.SetTrigger("secondaryGunIN");
				if(botAnimator2 != null) {
					botAnimator2.SetTrigger("secondaryGunIN");
				}
				
				if(bossAudio.BossSecondaryGunInClip != null) {
					generalAudio.PlayOneShot(bossAudio.BossSecondaryGunInClip);
				}
			}
		}
	}

	public override void TriggerFireRangedWeapon(EnemyWeaponSlot slot, EnemyAudio.RangedWeaponClip.AudioType audioType = EnemyAudio.RangedWeaponClip.AudioType.None) {
		base.TriggerFireRangedWeapon(slot, audioType);
		if(slot == EnemyWeaponSlot.Secondary) {
			// Firing has no state guard, so every call triggers both animators and plays the clip.
			botAnimator.SetTrigger("secondaryGunFIRE");
			if(botAnimator2 != null) {
				botAnimator2.SetTrigger("secondaryGunFIRE");
			}
			
			if(bossAudio.BossSecondaryGunFireClip != null) {
				generalAudio.PlayOneShot(bossAudio.BossSecondaryGunFireClip);
			}
		}
	}
	
	public void TriggerEntryAnimation() {
		botAnimator.SetTrigger("entry");
		if(botAnimator2 != null) {
			botAnimator2.SetTrigger("entry");
		}
		
		if(bossAudio.BossAppearClip != null) {
			generalAudio.PlayOneShot(bossAudio.BossAppearClip);
		}
	}

	public void TriggerDefeatedAnimation() {
		botAnimator.SetTrigger("defeat");
		if(botAnimator2 != null) {
			botAnimator2.SetTrigger("defeat");
		}
		
		if(bossAudio.BossDefeatClip != null) {
			generalAudio.PlayOneShot(bossAudio.BossDefeatClip);
		}
	}
	
	public override void TriggerMeleeAttack() {
		base.TriggerMeleeAttack();
		
		if(botAnimator2 != null && botAnimator2.gameObject.activeInHierarchy) {
			botAnimator2.SetTrigger("meleeAttack");
		}
	}
	
	public void TriggerStunnedAnimation() {
		botAnimator.SetTrigger("stunned");
		if(botAnimator2 != null) {
			botAnimator2.SetTrigger("stunned");
		}
	}

	protected override void UpdateMovementAudio(bool driving, bool transforming) {
		if(!enemyAudio) {
			return;
		}

		// If we are in Bike Form, we should not have any audio for movement
		if(driving) {
			// Stops the audio once, on entering the state; the state check keeps later frames from
			// stopping it again.
			if(movementAudioState != MovementAudioState.Driving) {
				movementAudio.Stop();
				movementAudioState = MovementAudioState.Driving;
			}
		} else if(transforming) {
			if(movementAudioState != MovementAudioState.Transforming) {
				movementAudio.Stop();
				movementAudioState = MovementAudioState.Transforming;
			}
		} else {
			// Entering the running state starts a run clip. While the state stays the same, a new
			// clip starts whenever the last one finishes, so the running sound repeats.
			if(movementAudioState != MovementAudioState.RunningForward) {
				if(enemyAudio.runClips.Length > 0) {
					movementAudio.clip = enemyAudio.runClips[Random.Range(0,enemyAudio.runClips.Length-1)];
					movementAudio.Play();
				}
				movementAudioState = MovementAudioState.RunningForward;
			} else if(!movementAudio.isPlaying && enemyAudio.runClips.Length > 0) {
				movementAudio.clip = enemyAudio.runClips[Random.Range(0,enemyAudio.runClips.Length-1)];
				movementAudio.Play();
			}
		}
	}
}
