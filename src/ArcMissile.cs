/*
 * Steers a projectile in two legs by moving the targets of two FollowAndScale helpers.
 * SetTargetLane stores a bank-turn point and a landing point in the lane. Fire launches from the
 * weapon hook aimed at the stored bank-turn point, so SetTargetLane must run first. LateUpdate
 * hands over from the scatter helper to the lane helper once the missile is within one unit of the
 * turn point in both x and y, and from then on the rigidbody is no longer kinematic.
 */
using UnityEngine;

[System.Serializable]
public class MissileFlightParameters
{
    public bool relative = false;
    public float laneX = 3;
    public float finalHeight = 3;
};

public class ArcMissile : Projectile
{
    private ArcMissilePhase phase;
    public FollowAndScale scatterTarget;
    public FollowAndScale laneTarget;
    private Vector3 scatterTargetPosition;
    private Vector3 laneTargetPosition;

    public override void Fire(Transform weaponHookTransform, Actor targetActor = null, bool maskX = false)
    {
        this.transform.position = weaponHookTransform.position;
        this.transform.rotation = Quaternion.LookRotation(scatterTargetPosition - this.transform.position, Vector3.back);

        phase = ArcMissilePhase.Scatter;
        scatterTarget.Fire();
        laneTarget.Stop();
        this.rigidbody.isKinematic = true;
    }

    public void SetTargetLane(Transform weaponHookTransform, float targetX, float targetY)
    {
        // The turn radius is at least 10 and grows with the hook's distance from x = 0. The
        // Acos/Sin pair below puts the turn point on a circle of this radius, so ySide is the
        // square root of distance squared minus the x offset squared. Example: hook at x 0 and
        // targetX 5 give distance 10, angle acos(0.5) ≈ 1.047 and ySide ≈ 8.66. With targetY 4,
        // the turn point's y is 8.66 + 2 = 10.66.
        float distance = Mathf.Max(10,Mathf.Abs(weaponHookTransform.position.x) + 10);
        
        // Always head straight towards the side of the screen
        float angle = Mathf.Acos( (targetX - weaponHookTransform.position.x) / distance);

        // Transform angle into a vertical height
        float ySide = Mathf.Sin(angle) * distance;

        // Create the bank turn at an arc
        var target = new Vector3(
                                 targetX,
                                 ySide + (targetY*0.5f),
                                 weaponHookTransform.position.z - 10
                                );
        
        scatterTargetPosition = target;
        scatterTarget.target.position = scatterTargetPosition;

        // Find the spot in the lane we want to land our projectile
        laneTargetPosition = new Vector3(
                                 targetX,
                                 targetY,
                                 weaponHookTransform.position.z - 10
                                );
        laneTarget.target.position = laneTargetPosition;
    }

    public void LateUpdate()
    {
        switch (phase)
        {
            // if we've reached our scatter target, go to seeking out our actual lane target
            case ArcMissilePhase.Scatter:
                if( Mathf.Abs(scatterTarget.target.position.x - transform.position.x) < 1.0f)
                {
                    if(Mathf.Abs(scatterTarget.target.position.y - transform.position.y) < 1.0f)
                    {
                        scatterTarget.Stop();
                        
                        laneTarget.Fire();
                        phase = ArcMissilePhase.FindLane;
                        this.rigidbody.isKinematic = false;
                    }
                }
                break;
            case ArcMissilePhase.FindLane:
                break;
        }

        // Both targets keep their stored x and y but are placed again every frame at 10 below the
        // missile's current z, so they travel with it along z.
        scatterTarget.target.position = new Vector3(scatterTargetPosition.x, scatterTargetPosition.y, transform.position.z - 10);

        laneTarget.target.position = new Vector3(laneTargetPosition.x, laneTargetPosition.y, transform.position.z - 10);
    }
}
