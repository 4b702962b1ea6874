/*
 * Drives an enemy's robot animator (botAnimator), its optional alt-form animator, the FinalIK
 * solvers under the robot, and its audio sources. Each frame, Update asks the state machine which
 * form is active, forces the override layer on that form's animator and updates the movement
 * sound. LateUpdate then runs the IK once the animation pose exists. The Trigger methods pass
 * names to the animators and play clips taken from EnemyAudio. The coroutines show and hide the
 * form meshes during a transformation and ask the state machine to end Transforming. Init
 * registers SetVolume with VolumeController, and OnDestroy removes it.
 */
using System;
using UnityEngine;
using RootMotion.FinalIK;
using System.Collections;
using System.Collections.Generic;

public class EnemyAnimationController : MonoBehaviour
{
	protected enum MovementAudioState
	{
		None,
		RunningForward,
		SkatingBackward,
		Driving,
		Transforming
	}
	
	/// <summary>
	/// Each unpaused frame the IK weight moves 20% of the way toward its target: from 0 with a
	/// target of 1 it goes 0.2, 0.36, 0.488 and so on.
	/// </summary>
	const float IKTargetWeightFadeFactor = 0.20f;
	
	public Animator botAnimator;
	public Animator altAnimator;

	public Transform RangedWeaponHandTarget;
	public Transform RangedWeaponAimTarget;
	
	public string overrideLayerName;
	
	[HideInInspector]
	private EnemyAudio _enemyAudio;

	public EnemyAudio enemyAudio
	{
		get { return _enemyAudio; }
		// Assigning a new EnemyAudio clears the remembered looping type, so the next looping fire
		// starts its clip even if the type matches the old one.
		set 
		{ 
			_enemyAudio = value; 
			currentLoopingAudioType = EnemyAudio.RangedWeaponClip.AudioType.None;
		}
	}
	public AudioSource generalAudio;
	public AudioSource loopingRangedAudio;
	public AudioSource movementAudio;
	
	
	protected CCDIK			botCCDIK;
	protected FABRIK		botFabrikIK;
	protected AimIK			botAimIK;
	
	/// <summary>
	/// IKTargetWeight is the weight the solvers fade toward. IKTargetTimer counts down and sets
	/// that target back to 0 when it runs out.
	/// </summary>
	float IKTargetWeight;
	float IKTargetTimer;
	
	/// <summary>
	/// These flags remember failed solver lookups so RefreshIKNodes does not search every frame;
	/// OnEnable clears them so a re-enabled object searches again.
	/// </summary>
	bool CCDIKNotFound;
	bool FabrikIKNotFound;
	bool AimIKNotFound;
	
	private bool cinematicMode;
	
	public bool CinematicMode
	{
		get { return cinematicMode; }
		set { cinematicMode = value; }
	}
	
	private EnemyStateMachine stateMachine;
	
	protected float animSpeed;
	
	/// <summary>
	/// Remembers the current movement sound mode, so each change stops or starts the source only
	/// once.
	/// </summary>
	protected MovementAudioState movementAudioState;
	
	protected EnemyAudio.RangedWeaponClip.AudioType currentLoopingAudioType;
	
	/// <summary>
	/// Scales every transformation delay; for example, a 0.25 s wait becomes 0.125 s.
	/// </summary>
	private float speedScale = 0.5f;
	
	// Use this for initialization
	void Awake ()
	{
		stateMachine = GetComponent<EnemyStateMachine>();
	}
	
	void OnEnable()
	{
		CCDIKNotFound = false;
		FabrikIKNotFound = false;
		AimIKNotFound = false;
	}
	
	void Start()
	{
		Init();
	}
	
	public void Init()
	{
		InitIK();
		
		VolumeController.Instance.RegisterVolumeController(SetVolume);
	}
	
	void OnDestroy()
	{
		VolumeController.Instance.RemoveVolumeController(SetVolume);	
	}
	
	protected virtual void InitIK()
	{
		IKTargetWeight = 0.0f;
		IKTargetTimer = 0.0f;
	}
	
	/// <summary>
	/// Finds each solver type once under botAnimator and sets its starting weight to
	/// IKTargetWeight. Disable is then called on every solver found, on every call, and UpdateIK
	/// updates them by hand instead.
	/// </summary>
	protected virtual void RefreshIKNodes()
	{
		if (botCCDIK == null && !CCDIKNotFound)
		{
			botCCDIK = botAnimator.GetComponentInChildren<CCDIK> ();
			if (botCCDIK != null)
				botCCDIK.GetIKSolver ().SetIKPositionWeight(IKTargetWeight);
			CCDIKNotFound = botCCDIK == null;	
		}
		
		if (botCCDIK != null)
		{
			botCCDIK.Disable ();
		}
		
		if (botFabrikIK == null && !FabrikIKNotFound)
		{
			botFabrikIK = botAnimator.GetComponentInChildren<FABRIK> ();
			if (botFabrikIK != null)
				botFabrikIK.GetIKSolver ().SetIKPositionWeight(IKTargetWeight);
			FabrikIKNotFound = botFabrikIK == null;	
		}
		
		if (botFabrikIK != null)
		{
			botFabrikIK.Disable ();
		}
		
		if (botAimIK == null && !AimIKNotFound)
		{
			botAimIK = botAnimator.GetComponentInChildren<AimIK> ();
			if (botAimIK != null)
				botAimIK.GetIKSolver ().SetIKPositionWeight(IKTargetWeight);
			AimIKNotFound = botAimIK == null;	
		}
		
		if (botAimIK != null)
		{
			botAimIK.Disable ();
		}
	}
	
	/// <summary>
	/// Finds the layer whose name matches exactly, then sets weight 1 on it and 0 on every other
	/// layer from index 2 up; layers 0 and 1 are never touched. For example, with four layers and
	/// the override at index 3, layer 2 gets 0 and layer 3 gets 1. An empty name, or one that
	/// matches no layer, changes nothing.
	/// </summary>
	private void UseOnlyOverrideLayer(Animator animator, string overrideLayerName)
	{
		if (!String.IsNullOrEmpty(overrideLayerName))
		{
			int layerIndex = -1;
			for (int layer = 0; layer < animator.layerCount; layer++)
			{
				if (String.Compare(animator.GetLayerName(layer), overrideLayerName) == 0)
				{
					layerIndex = layer;
					break;
				}
			}

			if (layerIndex != -1)
			{
				for (int layer = 2; layer < animator.layerCount; layer++)
				{
					if (layer == layerIndex)
					{
						animator.SetLayerWeight(layer, 1f);
					}
					else
					{
						animator.SetLayerWeight(layer, 0f);
					}
				}
			}
		}
	}
	
	protected virtual void UpdateIK()
	{
		RefreshIKNodes();
		
		// The timer counts down only while it is positive. When it crosses zero the target drops
		// to 0, and the weights fade out over the following frames.
		if (IKTargetTimer > 0.0f)
		{
			IKTargetTimer -= Time.deltaTime;
			if (IKTargetTimer <= 0.0f)
			{
				IKTargetWeight = 0.0f;
			}
		}
		
		if (botCCDIK != null && RangedWeaponHandTarget != null)
		{
			IKSolver botIKSolver = botCCDIK.GetIKSolver ();
			
			// While the game is paused the weight fade stops, but the target position is still set
			// and the solver still updated.
			if (!TimeScaler.Instance.Paused())
			{
				// fade the current ik position weight to the desired one.
				float currentWeight = botIKSolver.GetIKPositionWeight ();
				botIKSolver.SetIKPositionWeight (currentWeight*0.80f+IKTargetWeight*0.2f);
			}
			
			botIKSolver.SetIKPosition (RangedWeaponHandTarget.position);
			botIKSolver.Update ();
		}
		
		if (botFabrikIK != null && RangedWeaponHandTarget != null)
		{
			IKSolver botIKSolver = botFabrikIK.GetIKSolver ();
			
			if (!TimeScaler.Instance.Paused())
			{
				// fade the current ik position weight to the desired one.
				float currentWeight = botIKSolver.GetIKPositionWeight ();
				botIKSolver.SetIKPositionWeight (currentWeight*0.8f+IKTargetWeight*IKTargetWeightFadeFactor);
			}
			
			botIKSolver.SetIKPosition (RangedWeaponHandTarget.position);
			botIKSolver.Update ();
		}
		
		if (botAimIK != null && RangedWeaponAimTarget != null)
		{
			IKSolver botIKSolver = botAimIK.GetIKSolver ();
			
			if (!TimeScaler.Instance.Paused())
			{
				// fade the current ik position weight to the desired one.
				float currentWeight = botIKSolver.GetIKPositionWeight ();
				botIKSolver.SetIKPositionWeight (currentWeight*0.8f+IKTargetWeight*IKTargetWeightFadeFactor);
			}
			
			botIKSolver.IKPosition = RangedWeaponAimTarget.position;
			botIKSolver.Update ();
		}
	}
	
	/// <summary>
	/// The checks run in priority order: driving, then transforming, then forward speed, then
	/// everything else. Entering the driving, transforming or backward mode stops the source. The
	/// running mode plays a random run clip, and picks another random clip whenever the last one
	/// has finished. Random.Range with int arguments excludes its upper bound, so the index is
	/// always a valid entry. Without an EnemyAudio the method does nothing.
	/// </summary>
	protected virtual void UpdateMovementAudio(bool driving, bool transforming)
	{
		if (!enemyAudio)
		{
			return;
		}
		
		if (driving)
		{
			if (movementAudioState != MovementAudioState.Driving)
			{
				movementAudio.Stop();
				movementAudioState = MovementAudioState.Driving;
			}
		}
		else if (transforming)
		{
			if (movementAudioState != MovementAudioState.Transforming)
			{
				movementAudio.Stop();
				movementAudioState = MovementAudioState.Transforming;
			}
		}
		else if (animSpeed > 0)
		{
			if (movementAudioState != MovementAudioState.RunningForward)
			{
				if (enemyAudio.runClips.Length > 0)
				{
					movementAudio.clip = enemyAudio.runClips[UnityEngine.Random.Range(0, enemyAudio.runClips.Length)];
					movementAudio.Play();
				}
				movementAudioState = MovementAudioState.RunningForward;
			}
			else if (!movementAudio.isPlaying && enemyAudio.runClips.Length > 0)
			{
				movementAudio.clip = enemyAudio.runClips[UnityEngine.Random.Range(0, enemyAudio.runClips.Length)];
				movementAudio.Play();
			}
		}
		else
		{
			if (movementAudioState != MovementAudioState.SkatingBackward)
			{
				movementAudio.Stop();
				movementAudioState = MovementAudioState.SkatingBackward;
			}
			else
			{
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// When InState matches the combined AltForm | RobotForm flags, the alt animator's layers
		// are set. Driving means AltForm without Transforming.
		if (stateMachine.InState(EnemyActionState.AltForm | EnemyActionState.RobotForm))
		{
			if (altAnimator != null)
			{
				UseOnlyOverrideLayer(altAnimator, overrideLayerName);
			}
			
			bool transforming = stateMachine.InState(EnemyActionState.Transforming);
			bool driving = stateMachine.InState(EnemyActionState.AltForm) && !transforming;
			
			UpdateMovementAudio(driving, transforming);
		}
		else if (botAnimator.gameObject.activeInHierarchy)
		{
			UseOnlyOverrideLayer(botAnimator, overrideLayerName);
			UpdateMovementAudio(false, false);
		}
	}
	
	/// <summary>
	/// Running in LateUpdate puts the IK after the Animator has written this frame's pose.
	/// </summary>
	void LateUpdate()
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
			UpdateIK();
		}
	}
	
	/// <summary>
	/// Only the sfx volume is applied, to all three sources.
	/// </summary>
	public void SetVolume(float sfxVolume, float musicVolume)
	{
		generalAudio.volume = sfxVolume;
		loopingRangedAudio.volume = sfxVolume;
		movementAudio.volume = sfxVolume;
	}

	//----------------------------
	// triggers
	//----------------------------
	public void TriggerBotAnimation( Dictionary<string, object> data )
	{
		// The dictionary must hold a string under "trigger"; a missing key throws
		// KeyNotFoundException and a value of another type throws InvalidCastException.
		string triggerName = (string)data["trigger"];
		TriggerBotAnimation(triggerName);
	}
	
	public void TriggerBotAnimation( string triggerName )
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetTrigger(triggerName);
		}
	}
	
	public void TriggerAltAnimation( Dictionary<string, object> data )
	{
		string triggerName = (string)data["trigger"];
		TriggerAltAnimation(triggerName);
	}
	
	public void TriggerAltAnimation( string triggerName )
	{
		if (altAnimator.gameObject.activeInHierarchy)
		{
			altAnimator.SetTrigger(triggerName);
		}
	}
	
	public virtual void TriggerMeleeAttack()
	{
		// The swing sound plays even when the robot animator is inactive.
		if (enemyAudio.meleeSwingClip != null)
		{
			generalAudio.PlayOneShot(enemyAudio.meleeSwingClip);
		}
		
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetTrigger("meleeAttack");
		}
	}
	
	public void TriggerHitReact()
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetTrigger("hitReact");
		}
	}
	
	public void TriggerDamage()
	{
		if (enemyAudio.damageClip != null)
		{
			generalAudio.PlayOneShot(enemyAudio.damageClip);
		}
	}
	
	public void TriggerKnockBack()
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetTrigger("knockBack");
		}
	}
	
	public void TriggerDie()
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetTrigger("die");
		}
	}
	
	public void SetStandStill(bool val)
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
		}
	}
	
	public virtual void TriggerUseRangedWeapon(EnemyWeaponSlot slot)
	{
		// Only the primary slot raises the IK target, for 0.5 s after the latest call; each call
		// restarts the timer.
		if (slot == EnemyWeaponSlot.Primary)
		{
			IKTargetWeight = 1.0f;
			IKTargetTimer = 0.5f;
		}
	}
	
	public virtual void TriggerRaiseRangedWeapon(EnemyWeaponSlot slot)
	{
		if (slot == EnemyWeaponSlot.Primary)
		{
		}
	}
	
	public virtual void TriggerLowerRangedWeapon(EnemyWeaponSlot slot)
	{
		if (slot == EnemyWeaponSlot.Primary)
		{
		}
	}
	
	public virtual void TriggerFireRangedWeapon(EnemyWeaponSlot slot, EnemyAudio.RangedWeaponClip.AudioType audioType = EnemyAudio.RangedWeaponClip.AudioType.None)
	{
		// The first clip whose type matches is used. A looping clip starts on loopingRangedAudio
		// only when it is not already the current looping type, so repeated fire calls do not
		// restart it. A one-shot clip plays again on every call. None skips audio entirely.
		if (audioType != EnemyAudio.RangedWeaponClip.AudioType.None)
		{
			foreach (EnemyAudio.RangedWeaponClip rangeClip in enemyAudio.rangedWeaponClips)
			{
				if (audioType == rangeClip.audioType)
				{
					if (rangeClip.looping)
					{
						if (currentLoopingAudioType != audioType) 
						{
							loopingRangedAudio.clip = rangeClip.clip;
							loopingRangedAudio.Play();
						}
						currentLoopingAudioType = audioType;
					}
					else {
						generalAudio.PlayOneShot (rangeClip.clip);
					}
					break;
				}
			}
		}
		
		if (slot == EnemyWeaponSlot.Primary)
		{
		}
	}
	
	public virtual void TriggerStopFiringRangedWeapon(EnemyWeaponSlot slot, EnemyAudio.RangedWeaponClip.AudioType audioType = EnemyAudio.RangedWeaponClip.AudioType.None)
	{
		// Only the first entry with a matching type is checked; a non-looping match stops nothing.
		foreach (EnemyAudio.RangedWeaponClip rangeClip in enemyAudio.rangedWeaponClips)
		{
			if (audioType == rangeClip.audioType)
			{
				if (rangeClip.looping)
				{
					// The loop is stopped only when the requested type is the current one;
					// currentLoopingAudioType is then cleared.
					if (currentLoopingAudioType == audioType)
					{
						loopingRangedAudio.Stop();
						loopingRangedAudio.clip = null;
						currentLoopingAudioType = EnemyAudio.RangedWeaponClip.AudioType.None;
					}
				}
				break;
			}
		} 
	}
	
	/// <summary>
	/// The trigger is sent to each animator whose object is active; the alt animator may be
	/// missing.
	/// </summary>
	public void AnimationTriggerByName(string triggerName)
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetTrigger (triggerName);
		}
		if (altAnimator != null && altAnimator.gameObject.activeInHierarchy)
		{
			altAnimator.SetTrigger (triggerName);
		}
	}

	public void AnimationSetBoolByName(string triggerName, bool value)
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetBool (triggerName, value);
		}
		if (altAnimator != null && altAnimator.gameObject.activeInHierarchy)
		{
			altAnimator.SetBool (triggerName, value);
		}
	}

	public virtual void SetDirection(float direction)
	{
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetFloat ("direction", direction);
		}
	}

	public void SetAnimSpeed(float speed)
	{
		// The raw speed is kept for UpdateMovementAudio, and the animator gets speed / 20: a speed
		// of 10 sets 0.5.
		animSpeed = speed;

		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetFloat ("animSpeedForwards", speed / 20f);
		}
	}
	
	/// <summary>
	/// Exits at once if there is no alt animator or cinematic mode is on. Otherwise it plays the
	/// car clip and shows the alt mesh, either right away or after 0.125 s. In the delayed case it
	/// then keeps running until the AltForm state ends.
	/// </summary>
	public IEnumerator AltTransformEnter(GameObject AltMesh, bool immediate)
	{
		if (altAnimator == null)
			yield break;

		if (cinematicMode)
		{
			yield break;
		}
		
		if (enemyAudio.transformToCarClip != null)
		{
			generalAudio.PlayOneShot(enemyAudio.transformToCarClip);
		}
		
		if (immediate)
		{
			AltMesh.SetActive(true);

			if (altAnimator.avatar == null) {
				Debug.LogError("Avatar is null");
			}
			if(!altAnimator.avatar.isValid) {
				Debug.LogError("Avatar is invalid");
			}

			// The alt animator's children are switched off, one frame passes, and then they are
			// switched back on.
			for (int childIndex = 0; childIndex < altAnimator.transform.childCount; childIndex++)
			{
				altAnimator.transform.GetChild(childIndex).gameObject.SetActive(false);
			}
			yield return 0;
			for (int childIndex = 0; childIndex < altAnimator.transform.childCount; childIndex++)
			{
				altAnimator.transform.GetChild(childIndex).gameObject.SetActive(true);
			}
		}
		else
		{
			yield return new WaitForSeconds(0.25f * speedScale);
			AltMesh.SetActive(true);
		
			float scaleTime = 0f;
			
			while (stateMachine.InState(EnemyActionState.AltForm))
			{
				scaleTime += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
	}
	
	/// <summary>
	/// In cinematic or immediate mode, Transforming is ended at once. Otherwise, after 0.125 s, the
	/// robot mesh shrinks each frame by 2 per second down to a floor of 0.3: it is 0.6 at 0.2 s and
	/// 0.3 from 0.35 s on. Once more than 0.25 s has passed the mesh is hidden, and from then on
	/// Transforming is asked to end on every frame while AltForm lasts.
	/// </summary>
	public IEnumerator RobotTransformExit(GameObject RobotMesh, bool immediate)
	{
		if (cinematicMode)
		{
			stateMachine.AttemptEndState(EnemyActionState.Transforming);
			yield break;
		}
		
		if (immediate)
		{
			RobotMesh.SetActive(false);
			stateMachine.AttemptEndState(EnemyActionState.Transforming);
			yield break;
		}
		
		yield return new WaitForSeconds(0.25f*speedScale);
		
		float scaleTime = 0f;
		float scaleFactor = 1.0f;
		while (stateMachine.InState(EnemyActionState.AltForm))
		{
			scaleFactor = Mathf.Max(1.0f-scaleTime*2.0f, 0.3f);
			RobotMesh.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
			scaleTime += Time.deltaTime;
			
			if (RobotMesh.activeInHierarchy)
			{
				// defensive, shouldn't be the case but was in editor
				
				if (scaleTime > 0.5f*speedScale && RobotMesh.activeInHierarchy)
				{
					RobotMesh.SetActive(false);
					stateMachine.AttemptEndState(EnemyActionState.Transforming);
				}
			}
			else
			{
				stateMachine.AttemptEndState(EnemyActionState.Transforming);
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Waits 0.05 s unless immediate, shows the robot mesh and plays its clip. While RobotForm
	/// lasts, the mesh grows from 0.7 by 4 per second, capped at 1: it is 0.9 at 0.05 s and 1 from
	/// 0.075 s on. This coroutine never ends Transforming itself.
	/// </summary>
	public IEnumerator RobotTransformEnter(GameObject RobotMesh, bool immediate)
	{

		if (cinematicMode)
		{
			yield break;
		}

		if (!immediate)
		{
			yield return new WaitForSeconds(0.1f*speedScale);
		}
		
		RobotMesh.SetActive(true);

		if (enemyAudio.transformToRobotClip != null)
		{
			generalAudio.PlayOneShot(enemyAudio.transformToRobotClip);
		}
		
		yield return new WaitForEndOfFrame();
		
		float scaleTime = 0f;
		float scaleFactor = 0.0f;
		while (stateMachine.InState(EnemyActionState.RobotForm))
		{
			scaleFactor = Mathf.Min(0.7f + scaleTime*4f, 1f);
			RobotMesh.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
			scaleTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Outside cinematic or immediate mode, it fires "altModeExit" and then counts time each frame
	/// while RobotForm lasts. After 1.133 × 0.5 = 0.5665 s it hides the alt mesh and asks for
	/// Transforming to end, and it repeats that request while the mesh stays hidden.
	/// </summary>
	public IEnumerator AltTransformExit(GameObject AltMesh, bool immediate)
	{
		if (cinematicMode)
		{
			stateMachine.AttemptEndState(EnemyActionState.Transforming);
			yield break;
		}
		
		if (immediate)
		{
			AltMesh.SetActive(false);
			stateMachine.AttemptEndState(EnemyActionState.Transforming);
			yield break;
		}
		
		if (altAnimator != null && altAnimator.gameObject.activeInHierarchy)
		{
			altAnimator.SetTrigger("altModeExit");
		}
	
		float scaleTime = 0f;
		while (stateMachine.InState(EnemyActionState.RobotForm))
		{
			scaleTime += Time.deltaTime;
			if (AltMesh.activeInHierarchy)
			{
				// defensive
				if (scaleTime > 1.133f*speedScale) // length of vignerunner_mecha_to_mech
				{
					AltMesh.SetActive(false);
					stateMachine.AttemptEndState(EnemyActionState.Transforming);
				}
			}
			else
			{
				stateMachine.AttemptEndState(EnemyActionState.Transforming);
			}
			yield return new WaitForEndOfFrame();
		}
	}
}
