using UnityEngine;

public class DollyFollow : MonoBehaviour
{
    public Transform target;

    // Used to calculate the initial position
    public Vector3 targetOffset;

    public float timeToPositionTarget;

    // Used to smooth the start/stop of velocity
    private Vector3 lastTargetPosition;
    private Vector3 velocity;

    public bool lockX = false;
    public bool lockY = false;
    public bool lockZ = false;

    void Start()
    {
        // Seeds the last target position so the first LateUpdate delta is zero.
        lastTargetPosition = target.position;
        Vector3 desiredPosition = target.position + targetOffset;
        float newX = lockX ? transform.position.x : desiredPosition.x;
        float newY = lockY ? transform.position.y : desiredPosition.y;
        float newZ = lockZ ? transform.position.z : desiredPosition.z;
        transform.position = new Vector3(newX, newY, newZ);
    }

    void LateUpdate()
    {
        Vector3 targetDelta = target.position - lastTargetPosition;
        Vector3 desiredPosition = target.position + targetOffset;
        // Shifts by the target's own motion first, so SmoothDamp only smooths the offset error and
        // not the target's speed.
        Vector3 lastPosition = transform.position + targetDelta;

        // Locked axes keep their current value and leave that axis's damping velocity untouched.
        float newX = lockX ? transform.position.x : Mathf.SmoothDamp(lastPosition.x, desiredPosition.x, ref velocity.x, timeToPositionTarget);
        float newY = lockY ? transform.position.y : Mathf.SmoothDamp(lastPosition.y, desiredPosition.y, ref velocity.y, timeToPositionTarget);
        float newZ = lockZ ? transform.position.z : Mathf.SmoothDamp(lastPosition.z, desiredPosition.z, ref velocity.z, timeToPositionTarget);
        transform.position = new Vector3(newX, newY, newZ);

        // Store the target position at the end of the update, this useful in order to account
        // for target motion in the next update, reducing the jerk when abruptly changing
        // speed of the target
        lastTargetPosition = target.position;
    }
}
