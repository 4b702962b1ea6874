/*
 * On enable, turns player side movement on or off through input.
 */
using UnityEngine;

public class PlayerEnableSideMovement : MonoBehaviour
{
    public bool			enableSideMovement;

    void OnEnable()
    {
        InputController.instance.SetSideMovementEnable(enableSideMovement);
    }
}
