/*
 * Ties a debug toggle to the stored disableSimpleProfiler preference, loading it at start and
 * saving 1 or 0 on each toggle.
 */
using UnityEngine;

public class DebugDisableSimpeProfiler : MonoBehaviour {
	UIToggle checkBox;
	// Use this for initialization
	void Start () {
		checkBox = transform.GetComponent<UIToggle>();
		int value = PlayerPrefs.GetInt("disableSimpleProfiler");
		// A stored 0 or a missing key leaves the toggle at its own starting value.
		if(checkBox != null && value != 0)
		{
			checkBox.value = System.Convert.ToBoolean(value);
		}
	}
	
	public void onToggle()
	{
		if(checkBox != null)
		{
			PlayerPrefs.SetInt("disableSimpleProfiler", checkBox.value ? 1 : 0);
		}
	}
}
