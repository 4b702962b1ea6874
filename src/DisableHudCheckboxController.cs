/*
 * Restores and saves the "disableHud" flag in PlayerPrefs for the attached toggle; a missing key
 * reads as 0 and leaves the toggle at its scene default.
 */
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
public class DisableHudCheckboxController : MonoBehaviour
{
    UIToggle checkBox;
    void Start()
    {
        checkBox = transform.GetComponent<UIToggle>();
        int storedValue = PlayerPrefs.GetInt("disableHud");
        if (checkBox != null && storedValue != 0)
        {
            checkBox.value = System.Convert.ToBoolean(storedValue);
        }
    }

    public void onToggle()
    {
        if (checkBox != null)
        {
            PlayerPrefs.SetInt("disableHud", checkBox.value ? 1 : 0);
        }
    }

}
