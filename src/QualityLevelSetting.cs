/*
 * When enabled, shows objectToEnable only if the current quality level is at least
 * minimumQualitySetting and hides it otherwise. With no target set, it only logs.
 */
using UnityEngine;

public class QualityLevelSetting : MonoBehaviour
{
#pragma warning disable 0414
    [QualitySetting]
    public int minimumQualitySetting;
    public Transform objectToEnable;
#pragma warning restore 0414

    private void OnEnable()
    {

        Log.Debug("QualityLevelSetting - OnEnable() object:" + objectToEnable
                  + " minimum setting:" + minimumQualitySetting
                  + " current level:" + Singleton<QualitySettingsManager>.Instance.GetCurrentLevel());

        if (objectToEnable)
        {
            // Example: current level 1 and minimum 2 hides the object; levels 2 and higher show
            // it.
            if (Singleton<QualitySettingsManager>.Instance.GetCurrentLevel() < minimumQualitySetting)
            {
                objectToEnable.gameObject.SetActive(false);
            }
            else
            {
                objectToEnable.gameObject.SetActive(true);
            }
        }
    }

}
