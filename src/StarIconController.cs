/*
 * Shows a star as active or greyed out by swapping the UISprite's sprite name between two fixed
 * names.
 */
using UnityEngine;

public class StarIconController : MonoBehaviour
{
    public UISprite sprite;
    private string activeSpriteName = "star";
    private string inactiveSpriteName = "star_grey";

    public void SetActive(bool active)
    {
        sprite.spriteName = active ? activeSpriteName : inactiveSpriteName;
    }
}
