using System.Collections;
using UnityEngine;

/// <summary>
/// Movement for the player: picks a forward speed from the current action state, strafes, runs the
/// jump arc, clamps to the lane and reports forward distance to PathManager.
/// </summary>
[RequireComponent(typeof(PlayerController))]
public class PlayerMotor : MonoBehaviour
{
    #region Tweakables

    [HideInInspector]
    public bool started = false;

    public float moveSpeed;             // Player speed in RUN mode
    public float carSpeed;              // Player speed in CAR mode
	public float carAcceleration;		// How fast player accelerates when CAR mode starts
    public float jumpSpeed;             // Player speed during JUMP

    public float dashSpeed;             // Player speed during DASH
    public float returnSpeed;

    public float roadRageSpeed;         // Player speed during ROAD_RAGE

    public float crashThruPenalty;      // Speed penalty when in CRASH_THRU mode.
    public float dashPenalty;           // Speed penalty when manually dashing

    public float horizontalSpeed;       // General speed of player moving left/right

    public float jumpMaxHeight;         // How high the player can jump
    public float jumpUpTime;            // Amount of time it takes to reach the peak of the jump.
    public float jumpDownTime;          // Amount of time it takes to return to the ground.
    public float jumpHoverTime;         // Amount of time player "hovers" between jumping up and falling down

    private float deceleration = 0;
    private Vector3 prevLoc = Vector3.zero;
    public float carDecelerationTime = 1.4f;

    public float currSpeed;

    #endregion

    #region Private Vars

    private CharacterForm form;

    private enum JumpPhase { None, Up, Hover, Down };

    #region internal stuff

    private Transform thisTransform;
    private PlayerStateMachine stateMachine;
    private bool ignorePositionChanges = false;

    #endregion
    #region Jump vars

    private JumpPhase jumpPhase;
    private float jumpStartHeight;      // The player's Y position before jumping.

    private float currJumpUpTime;       // How far through the jump up phase the player is.
    private float currJumpHoverTime;    // How far through the hover phase the player is.
    private float currJumpDownTime;     // How far through the jump down phase the player is.

    #endregion

    #endregion

    /// <summary>
    /// started is forced false here, so Update does nothing until something sets it true.
    /// </summary>
    public void Start()
    {
        thisTransform = transform;
        stateMachine = GetComponent<PlayerStateMachine>();

        jumpPhase = JumpPhase.None;
		
		started = false;
    }

    public void Update() 
    {
		if( !started )
		{
			return;
		}

        // Stores last frame's offset-node position before any movement this frame, so readers of
        // prevPosition see the pre-move location.
        PlayerController.instance.prevPosition = PlayerController.instance.DashOffsetNode.position;
		
		// Extra speed added on top of the state speed; only CrashThru adds to it, and a negative
		// crashThruPenalty slows the player.
		float additionalMoveSpeed = 0.0f;
		//If the player is actively in the middle of crashing through something, apply the crashThruPenalty
		if( this.stateMachine.InState( PlayerActionState.CrashThru ) )
		{
			additionalMoveSpeed += this.crashThruPenalty;
		}
		
		
        // First, match our movement speed to whatever state we're in.
        if (stateMachine.InState(PlayerActionState.RoadRage))
        {
            currSpeed = roadRageSpeed + additionalMoveSpeed;
        }
        else if (stateMachine.InState(PlayerActionState.Stationary))
        {
            // Stationary bleeds speed toward zero at the rate from CalculateDeceleration; if that
            // was never called, deceleration is 0 and speed holds.
            currSpeed -= deceleration * Time.deltaTime;
            if (currSpeed < 0)
                currSpeed = 0;
        }
        else if (stateMachine.InState(PlayerActionState.Jump))
        {
			//If the player is Jumping, let them start off with the jumpSpeed, but allow for modification by the CrackThruPenalty
            currSpeed = jumpSpeed + additionalMoveSpeed;
        }
        else if (stateMachine.InState(PlayerActionState.Dash))
        {
            currSpeed = dashSpeed + additionalMoveSpeed;
        }
        else if (stateMachine.InState(PlayerActionState.CarForm))
        {
            // Accelerate to current max car speed
			currSpeed += carAcceleration * Time.deltaTime;
			
			if( currSpeed > carSpeed )
			{
				currSpeed = carSpeed;
			}
        }
        else // Not in one of the "Movement" states? defaults to moveSpeed.
        {
            // Default state: speed above moveSpeed (for example after leaving car form) decays at
            // the deceleration rate but never drops below moveSpeed plus the penalty.
            currSpeed -= deceleration * Time.deltaTime;
            if (currSpeed < (moveSpeed + additionalMoveSpeed))
                currSpeed = (moveSpeed + additionalMoveSpeed);
        }

        // Based on the current state, update our offset locator node, which
        // can reach out to limit our forward movement or rotate us.
        UpdateOffsetNode();

        // Update form
        if (stateMachine.InState(PlayerActionState.CarForm))
        {
            // Form only changes on CarForm or RobotForm; in any other state the last form is kept.
            form = CharacterForm.Alt;
        }
        else if (stateMachine.InState(PlayerActionState.RobotForm))
        {
            form = CharacterForm.Robot;
        }
        
        // Base "forward" movement
        var newOffset = thisTransform.forward * currSpeed *Time.deltaTime;

        // Additional horizontal "strafing" movement, when in slide state.
        UpdateHorizontalMove(ref newOffset);     

        // Forward and strafe move are applied first so the jump step reads the moved position and
        // only rewrites Y.
        thisTransform.position += newOffset;
		
        // Vertical movement based on our jump state.
        var newPos = thisTransform.position;
        UpdateJump(ref newPos.y);
		
        thisTransform.position = newPos;
		

        // Lane clamp runs after all movement so no frame ends outside X in [-10, 10].
        ClampToLaneWidth();
        // wait until after all our movement calculations
        // to update the distance KPIs
        UpdatePathManager();
    }

    public CharacterForm CurrentForm()
    {
        return form;
    }


    /// <summary>
    /// Slides the offset node forward by returnSpeed per second unless attack-dashing, held within
    /// 0..nightmareAttackDist, and in car form turns it toward rotImpulse.
    /// </summary>
    private void UpdateOffsetNode()
    {
        var tilt = 0f;
        var twist = PlayerController.instance.DashOffsetNode;

        if (!stateMachine.InState(PlayerActionState.AttackDash))
            tilt = returnSpeed;

        var nodePos = twist.localPosition;
        nodePos.z = nodePos.z + (tilt*Time.deltaTime);
        nodePos.z = Mathf.Clamp(nodePos.z, 0, PlayerController.instance.nightmareAttackDist);
        twist.localPosition = nodePos;

        if (stateMachine.InState(PlayerActionState.CarForm))
        {
            float rotationSpeed;
            // Turns at 30 deg/s when easing back to straight and 60 deg/s toward a requested
            // angle.
            if (PlayerController.instance.rotImpulse == 0f)
                rotationSpeed = 30f;
            else
                rotationSpeed = 60f;

            var destYAngle = Mathf.MoveTowardsAngle(twist.eulerAngles.y, PlayerController.instance.rotImpulse, rotationSpeed * Time.deltaTime);
            twist.eulerAngles = new Vector3(0, destYAngle, 0);

            var diff = Mathf.DeltaAngle(destYAngle, PlayerController.instance.rotImpulse);
            // Once the requested angle is reached within 0.01 degrees, rotImpulse is reset to 0 so
            // the car turns back to straight.
            if (PlayerController.instance.rotImpulse != 0 && Mathf.Abs(diff) < 0.01f)
                PlayerController.instance.rotImpulse = 0f;
        }
        else
        {
            twist.eulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// destHorizontalPos of 0 means free strafing; any other value caps the step so the player
    /// stops at that X instead of passing it.
    /// </summary>
    private void UpdateHorizontalMove(ref Vector3 newOffset)
    {
        // move Left or Right
        var hmoveSpeed = horizontalSpeed * Time.deltaTime;

        if (stateMachine.InState(PlayerActionState.SlideLeft))
        {
            // are we moving toward a specific destination or only accepting user input?
            if (PlayerController.instance.destHorizontalPos != 0)
            {
                // Clamp upper bound is the distance left to the destination; if already past it,
                // the bound is negative and the step becomes 0.
                hmoveSpeed = Mathf.Clamp(hmoveSpeed, 0, thisTransform.position.x - PlayerController.instance.destHorizontalPos);
            }
            newOffset += -thisTransform.right * hmoveSpeed;
        }

        if (stateMachine.InState(PlayerActionState.SlideRight))
        {
            if (PlayerController.instance.destHorizontalPos != 0)
            {
                hmoveSpeed = Mathf.Clamp(hmoveSpeed, 0, PlayerController.instance.destHorizontalPos - thisTransform.position.x);
            }
            newOffset += thisTransform.right * hmoveSpeed;
        }


    }

    /// <summary>
    /// Jump runs Up, Hover, Down; only when the Jump state is active, and each phase changes the
    /// camera mode as it begins.
    /// </summary>
    private void UpdateJump(ref float currHeight)
    {

        if (stateMachine.InState(PlayerActionState.Jump))
        {
            switch (jumpPhase)
            {
                case JumpPhase.Up:

                    currHeight = SimpleEasing.EaseOutCirc(currJumpUpTime, jumpUpTime, jumpStartHeight, jumpStartHeight + jumpMaxHeight);
                    // Eased height is taken before the timer advances, so it lags one frame; the
                    // peak is then set exactly when Up ends.
                    currJumpUpTime = Mathf.Min(jumpUpTime, currJumpUpTime + Time.deltaTime);

                    if (currJumpUpTime >= jumpUpTime)
                    {
                        currHeight = jumpStartHeight + jumpMaxHeight;
                        jumpPhase = JumpPhase.Hover;
                        currJumpHoverTime = 0;

                        CameraManager.instance.SetCameraMode(CameraMode.JumpHover);
                    }
                    break;
                case JumpPhase.Hover:

                    currHeight = jumpStartHeight + jumpMaxHeight;

                    currJumpHoverTime += Time.deltaTime;
                    if (currJumpHoverTime > jumpHoverTime)
                    {
                        jumpPhase = JumpPhase.Down;
                        currJumpDownTime = 0;

                        CameraManager.instance.SetCameraMode(CameraMode.JumpDown);
                    }
                    break;
                case JumpPhase.Down:

                    currHeight = SimpleEasing.EaseInCirc(
                                            currJumpDownTime,
                                            jumpDownTime,
                                            jumpStartHeight + jumpMaxHeight,
                                            jumpStartHeight);

                    currJumpDownTime = Mathf.Min(jumpDownTime, currJumpDownTime + Time.deltaTime);

                    if (currJumpDownTime >= jumpDownTime)
                    {
                        currHeight = jumpStartHeight;
                        // Landing sets the exact start height and ends the Jump state so the
                        // height curve stops controlling Y.
                        jumpPhase = JumpPhase.None;

                        stateMachine.AttemptEndState(PlayerActionState.Jump);
                        PlayerController.instance.SwitchToFollowCamera();
                    }
                    break;
            }
        }
    }

    private void ClampToLaneWidth()
    {
        if (thisTransform.position.x < -10f)
        {
            var position = transform.position;
            position.x = -10f;
            thisTransform.position = position;
        }
        else if (thisTransform.position.x > 10f)
        {
            var position = transform.position;
            position.x = 10f;
            thisTransform.position = position;
        }
    }

    private void UpdatePathManager()
    {
        if (ignorePositionChanges)
        {
            // not interested at the moment
            prevLoc = thisTransform.position;
            return;
        }

        // Vector3.zero marks "no previous sample", so the first frame after Start reports no
        // distance.
        if (prevLoc != Vector3.zero)
        {
            var delta = thisTransform.position - prevLoc;

            // the projection of our translation onto the forward axis
            float forwardDistance = Vector3.Dot(delta, thisTransform.forward);

            // pass that to the path manager and let it handle the path sections.
            PathManager.instance.Run(forwardDistance);
        }

        // prevLoc also follows the player while changes are ignored, so the skipped span is never
        // reported.
        prevLoc = thisTransform.position;
    }

    #region OP_METHODS

    // This gets fired when an animation event 'Jump' is called.
    public IEnumerator Jump()
    {
        // Records the ground height at takeoff; every phase eases relative to this value.
        jumpPhase = JumpPhase.Up;
        jumpStartHeight = thisTransform.position.y;

        currJumpUpTime = 0;

        CameraManager.instance.SetCameraMode(CameraMode.JumpUp);

        yield return null;
    }

    public void CalculateDeceleration()
    {
        // Speed gap divided by time; with carSpeed 40, moveSpeed 20 and the default 1.4 s,
        // deceleration is about 14.3 per second.
        float distance = carSpeed - moveSpeed;
        deceleration = distance / carDecelerationTime;
    }

    // only invoked by PlayerController at this level
    public void IgnorePlayerPositionChanges()
    {
        ignorePositionChanges = true;
    }

    public void AllowPlayerPositionChanges()
    {
        ignorePositionChanges = false;
    }

    #endregion
}
