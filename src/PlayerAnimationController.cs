/*
 * Drives the player's robot and car-form animators, inverse-kinematics solvers and sound effects
 * from the player's state machine. Init must run first: it caches both animators and the IK
 * components from the transformer's robot and car nodes, picks the melee, ranged and driving audio
 * types by matching data-model strings to enum names, and registers for volume changes. Each
 * RealUpdate applies the override layer, replays triggers queued while the robot was hidden, and
 * advances the movement sounds. Each RealLateUpdate blends the IK weights toward a target set by
 * the weapon triggers, and coroutines scale and toggle the meshes during transformations and end
 * the Transforming state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using RootMotion.FinalIK;
using ThriftProtocol;
using ThriftDataModel;

[RequireComponent (typeof (PlayerStateMachine))]
[RequireComponent (typeof (PlayerController))]
public class PlayerAnimationController : LateLoadedBehavior 
{
    /// <summary>
    /// Fraction of the remaining gap the IK weight closes each unpaused late update; with 0.5 a
    /// weight rising from 0 toward 1 goes 0.5, 0.75, 0.875, so it snaps up quickly after a ranged
    /// use.
    /// </summary>
    private const float IKTargetWeightFadeFactorUp = 0.5f;
    /// <summary>
    /// Slower fraction used when fading IK out; from 1 toward 0 the weight goes 0.95, 0.9025 and so
    /// on, letting the arm pose blend back gradually.
    /// </summary>
    private const float IKTargetWeightFadeFactorDown = 0.05f;

    /// <summary>
    /// Pairs a melee audio type with its swing and impact clips; the first entry in meleeAudioClips
    /// whose type equals meleeAudioType is the one played.
    /// </summary>
    [System.Serializable]
    public class MeleeAudioClip
    {
        public enum MeleeAudioType{
            Blunt,
            Blade
        }
        public MeleeAudioType audioType;
        public AudioClip swingClip;
        public AudioClip impactClip;
    }

    /// <summary>
    /// The first entry in rangedAudioClips whose type equals rangedAudioType supplies the shot
    /// sound in TriggerFireProjectile.
    /// </summary>
    [System.Serializable]
    public class RangedAudioClip
    {
        public enum RangedAudioType{
            AssaultRifle,
            Gattling,
            IonCannon,
            Missile,
            SciFi_Pistol,
            SciFi_Rifle,
            Shotgun,
            Shuriken,
            Sniper,
            SubMachineGun
        }
        public RangedAudioType audioType;
        public AudioClip clip;
    }

    /// <summary>
    /// The first entry in characterAudioClips matching drivingAudioType is copied into drivingClip
    /// each time the driving sound starts.
    /// </summary>
    [System.Serializable]
    public class CharacterAudioClip
    {
        public enum DrivingAudioType{
            Truck,
            MuscleCar,
            SportsCar
        }
        public DrivingAudioType audioType;
        public AudioClip clip;
    }

	/// <summary>
	/// Set by Init from the weapon definition's AudioType; if no enum name matches, the serialized
	/// value stays.
	/// </summary>
	public MeleeAudioClip.MeleeAudioType meleeAudioType;
	public MeleeAudioClip[] meleeAudioClips;

	public RangedAudioClip.RangedAudioType rangedAudioType;
	public RangedAudioClip[] rangedAudioClips;

	public AudioClip altMeleeAudioClip;
	public AudioClip altRangedAudioClip;

	public CharacterAudioClip.DrivingAudioType drivingAudioType;
	public CharacterAudioClip[] characterAudioClips;

	public AudioSource generalAudio;
	public AudioClip transformToCarClip;
	public AudioClip transformToRobotClip;
	public AudioClip jumpingClip;
	public AudioClip dashClip;
	public AudioClip drivingClip;
	public AudioClip pickUpSparkClip;
	public AudioClip[] runStepsClips;
	public AudioClip[] damageClips;
	/// <summary>
	/// Taken from the transformer in Init and may be null; when present, its non-empty clips take
	/// precedence for jump, run and car-form sounds.
	/// </summary>
	private PlayerAudioOverrides audioOverrides;

	/// <summary>
	/// Records which movement sound was last started, so UpdateMovementAudio starts a new clip only
	/// when the state changes, or restarts dash and run sounds when playback ends.
	/// </summary>
	private enum MovementAudioState
	{
		None,
        Jumping,
        Dashing,
        Running,
        Driving,
        Transforming
    };
	private MovementAudioState movementAudioState;
	public AudioSource movementAudio;

	private Animator botAnimator;
	private Animator altAnimator;
	
	private PlayerStateMachine stateMachine;
	private PlayerController playerController;

	private CCDIK botCCDIK;
	private FABRIK botFabrikIK;
	private AimIK botAimIK;
	private Transform handTarget;
	private Transform weaponIKTarget;
	/// <summary>
	/// Weight the three IK solvers blend toward in UpdateIK; 1 while a ranged weapon is in use, 0
	/// otherwise.
	/// </summary>
	private float IKTargetWeight;
	/// <summary>
	/// Seconds left before the IK target drops back to 0; set to 1 by TriggerUseRangedWeapon and
	/// counted down in UpdateIK.
	/// </summary>
	private float IKTargetTimer;
	private float IKTargetWeightFadeFactor;

	/// <summary>
	/// Attack trigger requested while the robot animator was inactive; RealUpdate fires
	/// pendingAttackType on the first update in which the robot is active again.
	/// </summary>
	private bool pendingDashAttack = false;
	private string pendingAttackType;

	/// <summary>
	/// Same deferral for the death-run trigger, flushed by RealUpdate.
	/// </summary>
	private bool pendingDeathRun = false;

	private string overrideLayerName;

    /// <summary>
    /// Finds the first layer whose name equals overrideLayerName exactly, forces it to full weight,
    /// keeps layers already at exactly 1 at 1, and zeroes every other layer. A null or empty name,
    /// or no matching layer, leaves all weights untouched. Example: weights [1, 0.5, 0] with the
    /// override at index 2 become [1, 0, 1]. RealUpdate calls this every frame, so partial weights
    /// on other layers do not survive.
    /// </summary>
    private void UseOnlyOverrideLayer(Animator animator, string overrideLayerName)  
    {
        if (!string.IsNullOrEmpty(overrideLayerName))
        {
            int targetLayerIndex = -1;
            for (int i = 0; i < animator.layerCount; i += 1)
            {
                if (string.Compare(animator.GetLayerName(i), overrideLayerName) == 0)
                {
                    targetLayerIndex = i;
                    break;
                }
            }
            
            if (targetLayerIndex != -1)
            {
                for (int i = 0; i < animator.layerCount; i += 1)
                {
                    if (i == targetLayerIndex || animator.GetLayerWeight(i) == 1.0f)
                    {
                        animator.SetLayerWeight(i, 1.0f);
                    }
                    else
                    {
                        animator.SetLayerWeight(i, 0.0f);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Takes the first AimIK, CCDIK and FABRIK found under the robot node, starts them at zero
	/// weight with the slow fade, and disables the components; their solvers are instead driven by
	/// UpdateIK. Any of the three may be absent and is then skipped.
	/// </summary>
	private void InitIK (PlayerTransformer playerTransformer)
	{
		botAimIK = playerTransformer.RobotNode.GetComponentInChildren<AimIK>();
		botCCDIK = playerTransformer.RobotNode.GetComponentInChildren<CCDIK>();
		botFabrikIK = playerTransformer.RobotNode.GetComponentInChildren<FABRIK>();
		handTarget = playerTransformer.RangedWeaponHandTarget;
		weaponIKTarget = playerTransformer.RangedWeaponAimTarget;

		IKTargetWeight = 0f;
		IKTargetWeightFadeFactor = IKTargetWeightFadeFactorDown;

		if (botCCDIK != null) {
			botCCDIK.GetIKSolver().SetIKPositionWeight(IKTargetWeight);
			botCCDIK.Disable();
		}
		if (botFabrikIK != null) {
			botFabrikIK.GetIKSolver().SetIKPositionWeight(IKTargetWeight);
			botFabrikIK.Disable();
		}
		if (botAimIK != null) {
			botAimIK.GetIKSolver().SetIKPositionWeight(IKTargetWeight);
			botAimIK.Disable();
		}
	}

	/// <summary>
	/// Components and animators are cached before anything else uses them, and the car node is
	/// activated while the robot node is hidden, so the player starts in car form. The three enum
	/// loops compare each definition's AudioType string case-sensitively against the enum names;
	/// for example "Blade" selects MeleeAudioType.Blade, and a string with no match keeps the
	/// serialized value. SetVolume is registered here and removed in OnDestroy. The parameterless
	/// Init runs last.
	/// </summary>
	public void Init (PlayerTransformer playerTransformer, ThriftProtocol.Character character, MeleeWeapon meleeWeapon, RangedWeapon rangedWeapon)
	{
		stateMachine = GetComponent<PlayerStateMachine>();
		playerController = GetComponent<PlayerController>();
		botAnimator = playerTransformer.RobotNode.GetComponentInChildren<Animator>();
        altAnimator = playerTransformer.CarNode.GetComponentInChildren<Animator>();
		InitIK (playerTransformer);
        overrideLayerName = playerTransformer.AnimOverridesLayerName;
        playerTransformer.CarNode.SetActive(true);
		playerTransformer.RobotNode.SetActive(false);

		WeaponMelee meleeDefinition = DataModelManager.Instance.DataModel.MeleeWeaponDefinitionForId(meleeWeapon.DefinitionId);
		WeaponRanged rangedDefinition = DataModelManager.Instance.DataModel.RangedWeaponDefinitionForId(rangedWeapon.DefinitionId);
		foreach (int i in Enum.GetValues(typeof(MeleeAudioClip.MeleeAudioType))) {
			if (string.Equals(meleeDefinition.AudioType, Enum.GetName(typeof (MeleeAudioClip.MeleeAudioType), i))) {
				meleeAudioType = (MeleeAudioClip.MeleeAudioType)i;
				break;
			}
		}
		foreach (int i in Enum.GetValues(typeof(RangedAudioClip.RangedAudioType))) {
			if (string.Equals(rangedDefinition.AudioType, Enum.GetName(typeof (RangedAudioClip.RangedAudioType), i))) {
				rangedAudioType = (RangedAudioClip.RangedAudioType)i;
				break;
			}
		}

		ThriftDataModel.Character characterDefinition = DataModelManager.Instance.DataModel.CharacterDefinitionForId(character.DefinitionId);
		foreach (int i in Enum.GetValues(typeof(CharacterAudioClip.DrivingAudioType))) {
			if (string.Equals(characterDefinition.AudioType, Enum.GetName(typeof (CharacterAudioClip.DrivingAudioType), i))) {
				drivingAudioType = (CharacterAudioClip.DrivingAudioType)i;
				break;
			}
		}

		audioOverrides = playerTransformer.audioOverrides;
		movementAudioState = MovementAudioState.None;

		VolumeController.Instance.RegisterVolumeController(SetVolume);

		Init ();
	}

	/// <summary>
	/// Unregisters the callback added in Init so the volume controller no longer calls into a
	/// destroyed component.
	/// </summary>
	void OnDestroy ()
	{
		VolumeController.Instance.RemoveVolumeController(SetVolume);
	}

	/// <summary>
	/// Counts down the ranged-use timer, then for each present solver moves its weight with w * (1
	/// - f) + target * f, an exponential approach. For example, w = 0, target 1 and f = 0.5 give
	/// 0.5. CCDIK and FABRIK pull the hand to handTarget and AimIK points at weaponIKTarget; each
	/// solver is skipped when its target is null.
	/// </summary>
	private void UpdateIK ()
	{
		// When the timer crosses zero, the target falls to 0 with the slow fade, so the aim pose
		// eases out about one second after the last ranged use.
		if (IKTargetTimer > 0f) {
			IKTargetTimer -= Time.deltaTime;
			if (IKTargetTimer <= 0f) {
				IKTargetWeight = 0f;
				IKTargetWeightFadeFactor = IKTargetWeightFadeFactorDown;
			}
		}


		if (botCCDIK != null && handTarget != null) {
			IKSolver solver = botCCDIK.GetIKSolver();
			// While paused the weight blend is skipped so the weight stays frozen, but the
			// position is still refreshed and the solver still runs, keeping the pose on target.
			if (!TimeScaler.Instance.Paused()) {
				float _weight = solver.GetIKPositionWeight();
				solver.SetIKPositionWeight(_weight * (1f - IKTargetWeightFadeFactor) + IKTargetWeight * IKTargetWeightFadeFactor);
			}
			solver.SetIKPosition(handTarget.position);
			solver.Update();
		}

		if (botFabrikIK != null && handTarget != null) {
			IKSolver solver = botFabrikIK.GetIKSolver();
			if (!TimeScaler.Instance.Paused()) {
				float _weight = solver.GetIKPositionWeight();
				solver.SetIKPositionWeight(_weight * (1f - IKTargetWeightFadeFactor) + IKTargetWeight * IKTargetWeightFadeFactor);
			}
			solver.SetIKPosition(handTarget.position);
			solver.Update();
		}

		if (botAimIK != null && weaponIKTarget != null) {
			IKSolver solver = botAimIK.GetIKSolver();
			if (!TimeScaler.Instance.Paused()) {
				float _weight = solver.GetIKPositionWeight();
				solver.SetIKPositionWeight(_weight * (1f - IKTargetWeightFadeFactor) + IKTargetWeight * IKTargetWeightFadeFactor);
			}
			solver.IKPosition = weaponIKTarget.position;
			solver.Update();
		}
	}

	/// <summary>
	/// Chooses one sound by priority: driving, then jumping, dashing, transforming, and otherwise
	/// running. Each branch starts a clip only on entering its state. Driving and jumping play once
	/// per entry (driving loops). Dashing and running restart when the previous clip finishes.
	/// Transforming silences the source.
	/// </summary>
	private void UpdateMovementAudio(bool jumping, bool dashing, bool driving, bool transforming)
    {
        if (driving)
        {
            if (movementAudioState != MovementAudioState.Driving)
            {
                foreach (CharacterAudioClip clip in characterAudioClips) {
                    if (clip.audioType == drivingAudioType) {
                        drivingClip = clip.clip;
                        break;
                    }
                }
				// A non-empty altFormRunClips list wins over drivingClip; Random.Range with int
				// bounds excludes the upper bound, so the index stays within 0..Length-1.
				AudioClip[] replacementClips = null;
				if ((audioOverrides != null) && (audioOverrides.altFormRunClips.Length > 0))
				{
					replacementClips = audioOverrides.altFormRunClips;
				}
				if ((replacementClips != null) && (replacementClips.Length > 0))
				{
					movementAudio.clip = replacementClips[UnityEngine.Random.Range(0, replacementClips.Length)];
					movementAudio.Play();
					movementAudio.loop = true;
				} else if (drivingClip != null) {
					movementAudio.clip = drivingClip;
					movementAudio.Play();
					movementAudio.loop = true;
				}

                movementAudioState = MovementAudioState.Driving;
            }
        }
		else if (jumping)
        {
            if (movementAudioState != MovementAudioState.Jumping)
            {
                // The override jump clip is considered only when a base jumpingClip is assigned.
                if (jumpingClip != null)
                {
					AudioClip newClip = jumpingClip;
					if ((audioOverrides != null) && (audioOverrides.jumpingClip != null))
					{
						newClip = audioOverrides.jumpingClip;
					}
                    movementAudio.clip = newClip;
                    movementAudio.Play();
                    movementAudio.loop = false;
                }
                
                movementAudioState = MovementAudioState.Jumping;
            }
        }
        else if (dashing)
        {
            if (movementAudioState != MovementAudioState.Dashing)
            {
                if (dashClip != null)
                {
                    movementAudio.clip = dashClip;
                    movementAudio.Play();
                    movementAudio.loop = false;
                }
                
                movementAudioState = MovementAudioState.Dashing;
            }
            else if (!movementAudio.isPlaying)
            {
                movementAudio.Play();
                movementAudio.loop = false;
            }
        }
		else if (transforming)
		{
			// Stops the source only on entry into Transforming; later frames just keep the state.
			if (movementAudioState != MovementAudioState.Transforming)
			{
				movementAudio.Stop();
			}
			movementAudioState = MovementAudioState.Transforming;
		}
		else
        {
			// An override list with clips replaces runStepsClips. Each time a step finishes, a new
			// random clip is picked; with 3 clips, Random.Range(0, 3) yields 0, 1 or 2, which
			// varies the footsteps.
			AudioClip[] currentRunStepsClips = runStepsClips;

			if ((audioOverrides != null) && (audioOverrides.runStepsClips.Length > 0))
			{
				currentRunStepsClips = audioOverrides.runStepsClips;
			}
            if (movementAudioState != MovementAudioState.Running)
            {
                if (currentRunStepsClips.Length > 0)
                {
                    movementAudio.clip = currentRunStepsClips[UnityEngine.Random.Range(0, currentRunStepsClips.Length)];
                    movementAudio.Play();
                    movementAudio.loop = false;
                }
                movementAudioState = MovementAudioState.Running;
            }
            else if (!movementAudio.isPlaying)
            {
                if (currentRunStepsClips.Length > 0)
                {
                    movementAudio.clip = currentRunStepsClips[UnityEngine.Random.Range(0, currentRunStepsClips.Length)];
                    movementAudio.Play();
                    movementAudio.loop = false;
                }
            }
        }
    }

	/// <summary>
	/// IK runs in the late update, after animation has posed the robot, and only while the robot is
	/// active.
	/// </summary>
	protected override void RealLateUpdate ()
	{
		base.RealLateUpdate();

		if (botAnimator.gameObject.activeInHierarchy) {
			UpdateIK ();
		}
	}

    /// <summary>
    /// CarForm is checked first; in it, driving is true unless Transforming also holds. The robot
    /// branch runs only while the robot animator is active. It replays any queued attack or
    /// death-run trigger before updating the jump and dash parameters.
    /// </summary>
    protected override void RealUpdate () 
	{
		if (stateMachine.InState(PlayerActionState.CarForm))
		{
            UseOnlyOverrideLayer(altAnimator, overrideLayerName);
			bool transforming = stateMachine.InState(PlayerActionState.Transforming);
			bool driving = stateMachine.InState(PlayerActionState.CarForm) && !transforming;
            UpdateMovementAudio(false, false, driving, transforming);
		}
		else if (botAnimator.gameObject.activeInHierarchy)
		{
            UseOnlyOverrideLayer(botAnimator, overrideLayerName);
			if (pendingDashAttack)
			{
				botAnimator.SetTrigger (pendingAttackType);
				pendingDashAttack = false;
			}

			if (pendingDeathRun)
			{
				botAnimator.SetTrigger("deathRun");
				pendingDeathRun = false;
			}

			bool jumping = stateMachine.InState(PlayerActionState.Jump);
			bool dashing = stateMachine.InState(PlayerActionState.DashEnter | PlayerActionState.DashExit);
            botAnimator.SetBool("jumping", jumping);
            botAnimator.SetBool("dashing", dashing);
			bool transforming = stateMachine.InState(PlayerActionState.Transforming);
            UpdateMovementAudio(jumping, dashing, false, transforming);
		}
	}

	public void SetHorizontalLean (float value) {
		botAnimator.SetFloat ("direction", value);
	}

	/// <summary>
	/// Only the sound-effects volume is applied, to both sources; the music volume is ignored.
	/// </summary>
	public void SetVolume (float sfxVolume, float musicVolume) {
		generalAudio.volume = sfxVolume;
		movementAudio.volume = sfxVolume;
	}

	/// <summary>
	/// Equips the melee weapon, which also drops the IK target, before firing the dash trigger.
	/// Nothing happens while the robot is hidden.
	/// </summary>
	public void TriggerDashEnter () {
		if (botAnimator.gameObject.activeInHierarchy)
		{
			TriggerUseMeleeWeapon();
			botAnimator.SetTrigger ("dashEnter");
		}
	}

	/// <summary>
	/// Notifies the event observer and plays the swing sound in either form. If the robot is
	/// hidden, only the latest attack type is queued, and the later replay in RealUpdate sets the
	/// trigger without calling TriggerUseMeleeWeapon.
	/// </summary>
	public void TriggerMeleeAttack (string attackType) {
		Singleton<EventObserver>.Instance.PlayerAttacked(AttackType.Melee);
		foreach (MeleeAudioClip clip in meleeAudioClips) {
			if (clip.audioType == meleeAudioType) {
				generalAudio.PlayOneShot(clip.swingClip);
				break;
			}
		}
		if (botAnimator.gameObject.activeInHierarchy)
		{
			TriggerUseMeleeWeapon();
			botAnimator.SetTrigger (attackType);
		}
		else
		{
			pendingDashAttack = true;
			pendingAttackType = attackType;
		}
	}
	
	public void TriggerAnimation (string type) 
	{
		botAnimator.SetTrigger(type);
	}

	public void TriggerMeleeImpact () {
		foreach (MeleeAudioClip clip in meleeAudioClips) {
			if (clip.audioType == meleeAudioType) {
				generalAudio.PlayOneShot(clip.impactClip);
				break;
			}
		}
	}

	/// <summary>
	/// Switches the robot's placement manager to the melee weapon, or logs an error if there is
	/// none. It then sets the IK target to 0 with the slow fade, so the arm releases over several
	/// frames.
	/// </summary>
	public void TriggerUseMeleeWeapon () {
		if (botAnimator != null && botAnimator.gameObject != null && botAnimator.gameObject.GetComponent<CharacterWeaponPlacementManager>() != null)
			botAnimator.gameObject.GetComponent<CharacterWeaponPlacementManager>().UseMeleeWeapon();
		else
			Log.Error("Robot doesn't have a Melee weapon");
		IKTargetWeight = 0f;
		IKTargetWeightFadeFactor = IKTargetWeightFadeFactorDown;
	}

	/// <summary>
	/// Sets a full IK target with the fast fade and restarts the one-second timer; repeated calls
	/// keep extending the aim pose.
	/// </summary>
	public void TriggerUseRangedWeapon () {
		if (botAnimator != null && botAnimator.gameObject != null && botAnimator.gameObject.GetComponent<CharacterWeaponPlacementManager>() != null)
			botAnimator.gameObject.GetComponent<CharacterWeaponPlacementManager>().UseRangedWeapon();
		else
			Log.Error("Robot doesn't have a Ranged weapon");
		IKTargetWeight = 1f;
		IKTargetTimer = 1f;
		IKTargetWeightFadeFactor = IKTargetWeightFadeFactorUp;
	}

	public void TriggerFireProjectile () {
		foreach (RangedAudioClip clip in rangedAudioClips) {
			if (clip.audioType == rangedAudioType) {
				generalAudio.PlayOneShot(clip.clip);
				break;
			}
		}
	}

	public void OnPickUpCollectible () {
		generalAudio.PlayOneShot(pickUpSparkClip);
	}

	/// <summary>
	/// Shows the car mesh and plays its sound after 0.25 s, then yields every frame while the
	/// player remains in CarForm.
	/// </summary>
	public IEnumerator CarTransformEnter (GameObject CarMesh) {
		yield return new WaitForSeconds(0.25f);

		CarMesh.SetActive(true);
		if (transformToCarClip != null) {
			generalAudio.PlayOneShot(transformToCarClip);
		}

		float scaleTime = 0f;
		while (stateMachine.InState (PlayerActionState.CarForm)) {
			scaleTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// After the robotToCar trigger and a 0.25 s wait, shrinks the robot uniformly by max(1 - 2t,
	/// 0.3); at t = 0.2 the scale is 0.6, and from 0.35 on it stays at 0.3. Once t passes 0.4, the
	/// mesh is hidden and Transforming is ended. The activeInHierarchy check makes this happen only
	/// once.
	/// </summary>
	public IEnumerator RobotTransformExit (GameObject RobotMesh) 
	{
		if (botAnimator.gameObject.activeInHierarchy)
			botAnimator.SetTrigger ("robotToCar");
		yield return new WaitForSeconds(0.25f);
		float scaleTime = 0f;	
		float scaleFactor = 1f;
		while (stateMachine.InState (PlayerActionState.CarForm)) 
		{
			scaleFactor = Mathf.Max(1f - scaleTime * 2f, 0.3f);
			RobotMesh.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
			scaleTime += Time.deltaTime;
			if (scaleTime > 0.4f && RobotMesh.activeInHierarchy)
			{
				RobotMesh.SetActive(false);
				stateMachine.AttemptEndState(PlayerActionState.Transforming);
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Shows the robot after 0.1 s, then grows it by min(0.7 + 4t, 1); at t = 0.05 the scale is
	/// 0.9, and it is full after 0.075 s. When RobotForm ends and the robot is still active, the
	/// melee weapon is re-equipped.
	/// </summary>
	public IEnumerator RobotTransformEnter (GameObject RobotMesh) 
	{
		yield return new WaitForSeconds(0.1f);
		RobotMesh.SetActive(true);
		if (transformToRobotClip != null) {
			generalAudio.PlayOneShot(transformToRobotClip);
		}

		yield return new WaitForEndOfFrame();

		float scaleTime = 0f;
		float scaleFactor = 0f;
		while (stateMachine.InState (PlayerActionState.RobotForm)) 
		{
			scaleFactor = Mathf.Min(0.7f + scaleTime * 4f, 1f);
			RobotMesh.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
			scaleTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		if (botAnimator.gameObject.activeInHierarchy) {
			TriggerUseMeleeWeapon();
		}
	}

	/// <summary>
	/// Stops fire damage and triggers the car's exit animation. While in RobotForm, it hides the
	/// car mesh and ends Transforming once 0.2 s has accumulated.
	/// </summary>
	public IEnumerator CarTransformExit (GameObject CarMesh) 
	{
		playerController.StopDealFireDamage();
		if (altAnimator.gameObject.activeInHierarchy)
			altAnimator.SetTrigger ("altModeExit");
		float scaleTime = 0f;
		while (stateMachine.InState (PlayerActionState.RobotForm)) 
		{
			scaleTime += Time.deltaTime;
			if (scaleTime > 0.2f && CarMesh.activeInHierarchy)
			{
				CarMesh.SetActive(false);
				stateMachine.AttemptEndState(PlayerActionState.Transforming);
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Deferred through pendingDeathRun when the robot is hidden.
	/// </summary>
	public void TriggerDeathRun () {
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetTrigger ("deathRun");
		}
		else
		{
			pendingDeathRun = true;
		}
	}

	/// <summary>
	/// The damage sound plays in either form; the stumble animation plays only on the robot.
	/// </summary>
	public void TriggerStumble () {
		if (damageClips.Length > 0) {
			generalAudio.PlayOneShot (damageClips [UnityEngine.Random.Range (0, damageClips.Length)]);
		}
		if (botAnimator.gameObject.activeInHierarchy)
			botAnimator.SetTrigger ("stumble");
	}

	/// <summary>
	/// Prefers the robot's DamageVFX and falls back to the car's; a missing component is skipped
	/// silently.
	/// </summary>
	public void TriggerObstacleVFX () {
		if (botAnimator.gameObject.activeInHierarchy)
		{
			if (botAnimator.gameObject.GetComponent<DamageVFX>() != null)
			{
				botAnimator.gameObject.GetComponent<DamageVFX>().TriggerDamageType(DamageType.ObjectCollision);
			}
		}
		else if (altAnimator.gameObject.activeInHierarchy)
		{
			if (altAnimator.gameObject.GetComponent<DamageVFX>() != null)
			{
				altAnimator.gameObject.GetComponent<DamageVFX>().TriggerDamageType(DamageType.ObjectCollision);
			}
		}
	}
	
	/// <summary>
	/// Plays a random damage sound, then the hitReact trigger and damage VFX on the robot, or only
	/// VFX on the car.
	/// </summary>
	public void TriggerHitReact () {
		if (damageClips.Length > 0) {
			generalAudio.PlayOneShot (damageClips [UnityEngine.Random.Range (0, damageClips.Length)]);
		}
		if (botAnimator.gameObject.activeInHierarchy)
		{
			botAnimator.SetTrigger ("hitReact");
			if (botAnimator.gameObject.GetComponent<DamageVFX>() != null)
			{
				botAnimator.gameObject.GetComponent<DamageVFX>().TriggerDamageType(DamageType.Damage);
			}
		}
		else if (altAnimator.gameObject.activeInHierarchy)
		{
			if (altAnimator.gameObject.GetComponent<DamageVFX>() != null)
			{
				altAnimator.gameObject.GetComponent<DamageVFX>().TriggerDamageType(DamageType.Damage);
			}
		}

	}

	public void TriggerAltMelee (bool left) {
		string animName = left ? "headButtLeft" : "headButtRight";
		if (altAnimator.gameObject.activeInHierarchy) {
			altAnimator.SetTrigger (animName);
		}
	}

	public void SetAltRanged (bool isShooting) {
		if (altAnimator.gameObject.activeInHierarchy) {
			altAnimator.SetBool ("rangedAttackFire", isShooting);
		}
	}

	public void SetStationary (bool value)
	{
		botAnimator.SetBool("stationary", value);
	}

	/// <summary>
	/// Sends the trigger to every active animator, so both receive it if both are active.
	/// </summary>
	public void AnimationTriggerByName (string triggerName)
	{
		if (botAnimator.gameObject.activeInHierarchy) {
			botAnimator.SetTrigger(triggerName);
		}
		if (altAnimator.gameObject.activeInHierarchy) {
			altAnimator.SetTrigger(triggerName);
		}
	}

	public void ResetAnimationTriggerByName (string name)
	{
		if (botAnimator.gameObject.activeInHierarchy) {
			botAnimator.ResetTrigger(name);
		}
		if (altAnimator.gameObject.activeInHierarchy) {
			altAnimator.ResetTrigger(name);
		}
	}

	public void AnimationSetBoolByName (string triggerName, bool value)
	{
		if (botAnimator.gameObject.activeInHierarchy) {
			botAnimator.SetBool(triggerName, value);
		}
		if (altAnimator.gameObject.activeInHierarchy) {
			altAnimator.SetBool(triggerName, value);
		}
	}

	public void PlayAltMeleeSound ()
	{
		generalAudio.PlayOneShot (altMeleeAudioClip);
	}

	/// <summary>
	/// Loops the alt ranged clip on the general source until StopAltRangedSound clears the clip and
	/// the looping.
	/// </summary>
	public void PlayAltRangedSound ()
	{
		generalAudio.clip = altRangedAudioClip;
		generalAudio.Play ();
		generalAudio.loop = true;
	}
	
	public void StopAltRangedSound ()
	{
		generalAudio.Stop ();
		generalAudio.clip = null;
		generalAudio.loop = false;
	}

	/// <summary>
	/// Checks base layer 0's current and next state, so the result is already true while
	/// transitioning into the named state.
	/// </summary>
	public bool IsPlayingAnimation (string nodeName)
	{
		AnimatorStateInfo currentState = botAnimator.GetCurrentAnimatorStateInfo(0);
		AnimatorStateInfo nextState = botAnimator.GetNextAnimatorStateInfo(0);

		if (currentState.IsName(nodeName) || nextState.IsName(nodeName))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Targets the first layer named exactly "Melee". Unless Melee is the override layer,
	/// UseOnlyOverrideLayer zeroes any value other than 1 on the next RealUpdate when an override
	/// layer is found.
	/// </summary>
	public void SetMeleeLayerWeight (float value)
	{
		for (int i=0; i < botAnimator.layerCount; ++i) {
			if (string.Compare(botAnimator.GetLayerName(i), "Melee") == 0){
				botAnimator.SetLayerWeight(i, value);
				break;
			}
		}
	}
}
