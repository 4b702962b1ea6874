using UnityEngine;
using System;

// attribute class to indicate if a property should be treated as a quality setting dropdown
//
// NOTE: This class is meant for use in the editor only, so that dropdowns can be displayed that
// correspond to valid quality settings; at runtime it doesn't do anything!

[Serializable]
public class QualitySettingAttribute : PropertyAttribute{}
