using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button that, when clicked while enabled, sends functionName to target. Disabled, its widgets
/// take the disabled colour; their original colours are kept to restore.
/// </summary>
public class ButtonController : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	private bool isEnabled = true;
	private Color disabledColor = Color.grey;
	private Dictionary<UIWidget, Color> originalColors;

	private void OnClick()
	{
		if (isEnabled && target != null && !string.IsNullOrEmpty(functionName)) {
			target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Enable(bool enable)
	{
		if (originalColors == null) {
			RefreshOrigonalColors();
		}
		isEnabled = enable;
		foreach (KeyValuePair<UIWidget, Color> pair in originalColors) {
			if (pair.Key != null) {
				pair.Key.color = enable ? pair.Value : disabledColor;
			}
		}
	}

	public void SetDisabledColor(Color color)
	{
		disabledColor = color;
		if (!isEnabled) {
			Enable(false);
		}
	}

	public void RefreshOrigonalColors()
	{
		originalColors = new Dictionary<UIWidget, Color>();
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true)) {
			originalColors[widget] = widget.color;
		}
	}

	public void ForgetOrigonalColors()
	{
		originalColors = null;
	}
}
