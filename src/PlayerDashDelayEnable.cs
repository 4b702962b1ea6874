/*
 * On enable, passes delayEnabled to the player's dash delay setting; nothing happens if no player
 * exists.
 */
using UnityEngine;

public class PlayerDashDelayEnable : MonoBehaviour
{
    public bool			delayEnabled;

    void OnEnable()
    {
        SetValue();
    }

    private void SetValue()
    {
        PlayerController player = PlayerController.instance;
        if (player != null)
        {
            player.DashDelayEnable(delayEnabled);
        }
    }
}
