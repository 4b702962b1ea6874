/*
 * Pushes value into the player's lateral speed scale when enabled and again when tuning values
 * arrive, skipping this when there is no player.
 */
using UnityEngine;

public class PlayerSetLateralSpeedScale : MonoBehaviour, ITunable
{
    public float value;

    void OnEnable()
    {
        SetValue();
    }

    public void TuningValueReady()
    {
        // It re-applies only while enabled, so a disabled instance does not overwrite the scale.
        if (enabled)
        {
            SetValue();
        }
    }

    void SetValue()
    {
        PlayerController player = PlayerController.instance;
        if (player != null)
        {
            player.SetLateralSpeedScale(value);
        }
    }
}
