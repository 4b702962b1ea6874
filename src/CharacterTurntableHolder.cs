/*
 * Shows a character on a turntable that can be spun, play robot animations, and switch between a
 * robot and a car model. An integer lock counts running timed actions; while it is above zero,
 * PlayRobotAnimation, PlayLevelUpEffects and both switch methods do nothing. A switch is a
 * coroutine: it triggers the outgoing model's exit animation, waits, activates the other model and
 * triggers its enter animation, waits again, then hides the outgoing model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterTurntableHolder : MonoBehaviour {
	public class AnimationStrings {
		public const string ROBOT_ANIM_LEFT_HAND_EQUIP = "LHandEquip";
		public const string ROBOT_ANIM_RIGHT_HAND_EQUIP = "RHandEquip";
		public const string ROBOT_ANIM_FIGHT_POS = "FightingPose";
		public const string ROBOT_ANIM_LEVEL_UP = "Levelup";

		public const string CAR_ANIM_TRANS_OUT = "altModeExit";
		public const string CAR_ANIM_TRANS_IN = "altModeEnter";

		public const string ROBOT_ANIM_TRANS_IN = "robotModeEnter";
		public const string ROBOT_ANIM_TRANS_OUT = "robotModeExit";
	}

	public CharacterWeaponPlacementManager weaponPlacementManager;

	public GameObject parentModels;
	public GameObject robotModel;
	public GameObject carModel;

	public float robotToCarCarShowAfter;
	public float robotToCarRobotHideAfter;

	public float carToRobotRobotShowAfter;
	public float carToRobotCarHideAfter;

	public AudioClip transformAudioClip;

	/// <summary>
	/// This is a counter rather than a flag, so the lock is released only after every coroutine
	/// holding it has finished.
	/// </summary>
	private int animationLock = 0;

	protected Transform levelupParticleSystems;

	public bool IsCurrentlyAnimating {
		get {
			return animationLock > 0;
		}
	}

	protected void InitLateLiveVars() {
		// If this child is not found the field stays null, and PlayLevelUpEffects then does
		// nothing.
		levelupParticleSystems = transform.FindChild("LevelUpParticles");
	}
	
	void Start () {
		InitLateLiveVars();
		robotModel.SetActive(true);
		carModel.SetActive(false);
	}
	
	public void ResetInteractions() {
		// Stops the spin set by RotateModel and returns to the robot model; the lock is left
		// unchanged.
		parentModels.rigidbody.angularVelocity = Vector3.zero;
		parentModels.transform.localRotation = Quaternion.identity;
		robotModel.SetActive(true);
		carModel.SetActive(false);
	}
	
	public void PlayLevelUpEffects() {
		if (animationLock <= 0 && levelupParticleSystems != null) {
			Animator anim = robotModel.GetComponent<Animator>();
			anim.SetBool("Levelup", true);
			levelupParticleSystems.gameObject.SetActive(true);
			ParticleSystem[] systems = levelupParticleSystems.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem system in systems) {
				system.Play();
			}
		}
	}
	
	public void RotateModel(float degreeOffset) {
		// Sets a spin rate about the vertical axis. Unity reads angular velocity in radians per
		// second, so 3.14 gives about half a turn per second.
		parentModels.rigidbody.angularVelocity = new Vector3(0.0f, degreeOffset, 0.0f);
	}
	
	public void PlayRobotAnimation(string animationString, float disableInteractionTime = 0) {
		if (animationLock <= 0) {
			Animator anim = robotModel.GetComponent<Animator>();
			anim.SetBool(animationString, true);
			// Even with the default time of 0, the lock is held until the coroutine resumes on a
			// later frame.
			StartCoroutine(SetAnimationLockForTime(disableInteractionTime));
		}
	}
	
	IEnumerator SetAnimationLockForTime(float time) {
		animationLock++;
		yield return new WaitForSeconds(time);
		animationLock--;
	}
	
	public void SwitchToCar() {
		// Ignored if the car is already shown or another action holds the lock.
		if (carModel.activeSelf || animationLock > 0) {
			return;
		}
		StartCoroutine(RobotToCar());
	}
	
	public void SwitchToRobot() {
		if (robotModel.activeSelf || animationLock > 0) {
			return;
		}
		StartCoroutine(CarToRobot());
	}
	
	IEnumerator RobotToCar() {
		animationLock++;
		
		Animator anim = robotModel.GetComponent<Animator>();
		anim.SetTrigger("robotModeExit");
		// Both models are active during the second wait. With 0.5 and 0.3, the car appears at 0.5
		// s and the robot hides at 0.8 s.
		yield return new WaitForSeconds(robotToCarCarShowAfter);
		
		carModel.SetActive(true);
		anim = carModel.GetComponent<Animator>();
		anim.SetTrigger("altModeEnter");
		yield return new WaitForSeconds(robotToCarRobotHideAfter);
		
		robotModel.SetActive(false);
		
		animationLock--;
	}
	
	IEnumerator CarToRobot() {
		animationLock++;
		
		Animator anim = carModel.GetComponent<Animator>();
		anim.SetTrigger("altModeExit");
		yield return new WaitForSeconds(carToRobotRobotShowAfter);
		
		robotModel.SetActive(true);
		anim = robotModel.GetComponent<Animator>();
		anim.SetTrigger("robotModeEnter");
		yield return new WaitForSeconds(carToRobotCarHideAfter);
		
		carModel.SetActive(false);
		
		animationLock--;
	}
}
