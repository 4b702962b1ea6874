using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Slow-motion camera that swings to one highlighted target at a time and then forces a return to
/// Follow.
/// </summary>
public class CameraHighlight : CameraModeInterface
{
    public float targetHoldTime = 1.0f;
    public float slowMoFactor = 0.5f;
    public int maxSequentialTargets = 1;

    private float currTargetTime;

    private List<Transform> targets = new List<Transform>();

    private bool bNeedsReinit;

    //Make sure that the time scale gets set back to 1.0f when we leave this mode.
    public override void OnEnterMode(Vector3 lastPos)
    {
        Time.timeScale = slowMoFactor;
        Time.fixedDeltaTime = Constants.defaultPhysicsTick * slowMoFactor;

        bNeedsReinit = true;
    }

    public override void OnExitMode()
    {
        currTargetTime = 0f;

        Time.timeScale = 1.0f;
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
            }

            // Applied every frame, so a time scale changed elsewhere during the highlight is
            // overwritten.
            Time.timeScale = slowMoFactor;

            currTargetTime += Time.deltaTime;

            //Are we ready to move on to the next target? Or do we have to for stuff like particle systems?
            if (currTargetTime >= targetHoldTime || targets[0] == null)
            {
                currTargetTime = 0f;
                targets.RemoveAt(0);
            }

            //Now, if it's valid, move to the new target.
            if (targets.Count > 0 && targets[0] != null)
            {
                // Changes the target used by TransitionIn for as long as this mode lives; it is
                // not set back on exit.
                target = targets[0];
                newState = TransitionIn(currentState);
            }
        }
        else
        {
            //Our targets are exhausted: move back into regular following mode.
            CameraManager.instance.SetCameraMode(CameraMode.Follow, true);
        }

        return newState;
    }

    public override void AddTarget(Transform newTarget)
    {
        if (targets.Count < maxSequentialTargets)
        {
            targets.Add(newTarget);
        }
    }
}
