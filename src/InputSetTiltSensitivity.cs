/*
 * Applies value as tilt sensitivity on enable, and again when tuning updates value while enabled.
 */
using UnityEngine;

public class InputSetTiltSensitivity : MonoBehaviour, ITunable
{
    public float value;

    void OnEnable()
    {
        SetValue();
    }

    public void TuningValueReady()
    {
        if (enabled)
        {
            SetValue();
        }
    }

    private void SetValue()
    {
        InputController.instance.SetTiltSensitivity(value);
    }
}
