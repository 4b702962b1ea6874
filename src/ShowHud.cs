/*
 * On enable, shows or hides the player's UI according to show. Nothing happens if the player or
 * its UI controller is missing.
 */
using UnityEngine;

public class ShowHud : MonoBehaviour {
    public bool show;
    
    void OnEnable() {
        if (PlayerController.instance == null || PlayerController.instance.uiController == null)
        {
            return;
        }

        if (show)
        {
            PlayerController.instance.uiController.UnHide();
        }
        else
        {
            PlayerController.instance.uiController.Hide();
        }
    }
}
