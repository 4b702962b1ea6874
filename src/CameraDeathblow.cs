using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Slow-motion camera that keeps the player's motion and frames up to maxSequentialTargets kill
/// targets one after another, then goes back to Follow.
/// </summary>
public class CameraDeathblow : CameraModeInterface
{
    public float targetHoldTime = 1.0f;
    public float slowMoFactor = 0.1f;
    public int maxSequentialTargets = 3;

    private float currTargetTime;

    private List<Transform> targets = new List<Transform>();

    private bool bNeedsReinit;

    private CameraFollow cameraFollow;

    private Vector3 lastPlayerPosition;

    void Start()
    {
        cameraFollow = GetComponent<CameraFollow>();
    }

    //Make sure that the time scale gets set back to 1.0f when we leave this mode.
    public override void OnEnterMode(Vector3 lastPos)
    {
        // Fixed step is scaled with time so physics keeps the same number of steps per scaled
        // second. Example: factor 0.1 gives a step of 0.002.
        Time.timeScale = slowMoFactor;
        Time.fixedDeltaTime = Constants.defaultPhysicsTick * slowMoFactor;

        // The target and player positions are taken again on the first frame that has a target,
        // not at mode entry.
        bNeedsReinit = true;
    }

    public override void OnExitMode()
    {
        currTargetTime = 0f;

        Time.timeScale = 1.0f;
        // Restores the 0.02 step assumed by OnEnterMode; both must change together.
        Time.fixedDeltaTime = Constants.defaultPhysicsTick;
    }

    public override CameraState ComponentLateUpdate(CameraState currentState)
    {
        CameraState newState = currentState;

        //We don't really do anything at all unless we have targets.
        if (targets.Count > 0)
        {

            //For a rollthrough kill, the target will likely have been moving last time we checked.
            //So reinit our lasttargetposition and lastplayerposition to the intial conditions for
            //this new target.
            if (bNeedsReinit)
            {
                bNeedsReinit = false;

                if (targets[0] != null)
                    lastTargetPosition = targets[0].position;
                lastPlayerPosition = cameraFollow.target.position;
            }

            // Counted in scaled time, so at factor 0.1 a hold of 1 takes about 10 real seconds.
            currTargetTime += Time.deltaTime;

            Vector3 playerPosDelta = cameraFollow.target.position - lastPlayerPosition;

            Vector3 desiredPosition = cameraFollow.target.position + targetOffset;
            // The camera is shifted by the player's movement first, so smoothing only deals with
            // the offset and not with chasing the player.
            Vector3 currTransPosition = transform.position + playerPosDelta;

            //now smooth that into viable targets.
            float posX = Mathf.SmoothDamp(currTransPosition.x, desiredPosition.x, ref currentState.positionVelocity.x, timeToPositionTarget);
            float posY = Mathf.SmoothDamp(currTransPosition.y, desiredPosition.y, ref currentState.positionVelocity.y, timeToPositionTarget);
            float posZ = Mathf.SmoothDamp(currTransPosition.z, desiredPosition.z, ref currentState.positionVelocity.z, timeToPositionTarget);

            newState.position = new Vector3(posX, posY, posZ);
            newState.positionVelocity = currentState.positionVelocity;

            lastPlayerPosition = cameraFollow.target.position;

            // Checks for a destroyed target; Unity's overloaded null check is true for destroyed
            // objects.
            if (targets.Count > 0 && targets[0] != null)
            {

                Vector3 targetDelta = targets[0].position - lastTargetPosition;

                Vector3 desiredTarget = targets[0].position + (Vector3.up * lookatAbove);

                //Ok get new values for current state
                newState.lookAt = Vector3.SmoothDamp(currentState.lookAt + targetDelta,
                                                     desiredTarget, ref currentState.lookAtVelocity, timeToLookAtTarget);
                newState.lookAtVelocity = currentState.lookAtVelocity;

                lastTargetPosition = targets[0].position;
            }

            //Are we ready to move on to the next target? Or do we have to for stuff like particle systems?
            if (currTargetTime >= targetHoldTime || targets[0] == null)
            {
                currTargetTime = 0f;
                targets.RemoveAt(0);
                bNeedsReinit = true;
            }
        }
        else
        {
            //Our targets are exhausted: move back into regular following mode.
            CameraManager.instance.SetCameraMode(CameraMode.Follow);
        }

        return newState;
    }

    public override void AddTarget(Transform newTarget)
    {
        // Targets past the limit are dropped, not queued.
        if (targets.Count < maxSequentialTargets)
        {
            targets.Add(newTarget);
        }
    }
}
