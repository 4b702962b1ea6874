/*
 * On enable, hides all of the player's action buttons and then shows only those whose flags are
 * set.
 */
using UnityEngine;

public class ShowButtons : MonoBehaviour {
    public bool jump;
    public bool xform;
    public bool ranged;
    public bool melee;

    void OnEnable()
    {
        // Without a player or UI controller, the buttons are left as they are.
        if (PlayerController.instance == null || PlayerController.instance.uiController == null)
        {
            return;
        }

        UIActionButtonManager buttonManager = PlayerController.instance.uiController.buttonManager;

        // Hiding first clears whatever an earlier configuration showed.
        buttonManager.HideAll();

        if (jump)
        {
            buttonManager.ShowJumpButton();
        }

        if (xform)
        {
            buttonManager.ShowXformButton();
        }
        else
        {
            // With no transform button shown, any transform input is cancelled through
            // InputController.
            InputController.instance.OnTransformCancel();
        }

        if (ranged)
        {
            buttonManager.ShowShootButton();
        }
        else
        {
            // Likewise, shooting input is ended when the shoot button is not shown.
            InputController.instance.OnShootEnd();
        }

        if (melee)
        {
            buttonManager.ShowDashButton();
        }
    }
}
