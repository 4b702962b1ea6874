/*
 * While enabled, replaces the PlayerMotor's moveSpeed with newSpeed. OnEnable remembers the
 * previous value and OnDisable puts it back, using the motor found in Awake.
 */
using UnityEngine;

public class PlayerRunSpeedModifier : MonoBehaviour
{
    public float newSpeed;
    private float oldSpeed;

    PlayerMotor motor;

    void Awake()
    {
        motor = PlayerController.instance.GetComponent<PlayerMotor>();
        if (motor == null)
        {
            Debug.LogError(name + " PlayerRunSpeedModifier could not find PlayerMotor component");
        }
    }

    void OnEnable()
    {
        oldSpeed = motor.moveSpeed;
        motor.moveSpeed = newSpeed;
    }

    void OnDisable()
    {
        motor.moveSpeed = oldSpeed;
    }
}
