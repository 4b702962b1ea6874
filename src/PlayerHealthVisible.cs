/*
 * On enable, shows or hides the player's health reticule.
 */
using UnityEngine;

public class PlayerHealthVisible : MonoBehaviour
{
    public bool		enableHealthBar;

    void OnEnable()
    {
        PlayerController.instance.uiController.ShowHealthReticule(enableHealthBar);
    }
}
