/*
 * Holds movement tuning values. Speed is set at runtime through SetSpeed, while the other three
 * are inspector fields exposed through getters.
 */
using UnityEngine;

public class Motor : MonoBehaviour {
    public float lateralSpeed = 9f;
    public float flyingSpeed = 4f;
    public float turnSpeed = 5f;

    float speed;

    public void SetSpeed(float newSpeed) { speed = newSpeed; }

    public float Speed() { return speed; }
    public float LateralSpeed() { return lateralSpeed; }
    public float FlyingSpeed() { return flyingSpeed; }
    public float TurnSpeed() { return turnSpeed; }
}
