/*
 * Lists the current quality setting names plus "Off" and "PingPong" in a popup and maps the chosen
 * name back to its position. With three setting names, "Off" is index 3 and "PingPong" index 4;
 * forceSetting chooses the initial selection by that same index and must lie within the options
 * array.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


public class ForceQualitySettingButtonController : MonoBehaviour
{
    public UIPopupList qualitySettingSelector;

    private Dictionary<string, int> settingNameToIndex = new Dictionary<string, int>();

    void Start()
    {
        string[] qualityNames = Singleton<QualitySettingsManager>.Instance
                .GetCurrentSettingNames();

        string[] options = new string[qualityNames.Length + 2];
        int index = 0;
        for (index = 0; index < qualityNames.Length; ++index)
        {
            options[index] = qualityNames[index];
        }

        options[index] = "Off";
        ++index;
        options[index] = "PingPong";

        for (int i = 0; i < options.Length; i++)
        {
            // A repeated name keeps the later index.
            settingNameToIndex[options[i]] = i;
        }

        qualitySettingSelector.items = settingNameToIndex.Keys.ToList();

        qualitySettingSelector.value = options[Singleton<QualitySettingsManager>.Instance.forceSetting];
    }

    public int getQualityLevel()
    {
        return settingNameToIndex[qualitySettingSelector.value];
    }
}
