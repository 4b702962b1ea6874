/*
 * Drives the per-map header panel: the map name, the left and right navigation buttons, the
 * special/event area button, and the event panel and countdown. Awake sets the panel's alpha to 0
 * and registers Startup with StartupManager. Startup decides whether the special area button is
 * visible and enabled, and starts the countdown when the current event is accessible.
 * SetLocationInfo is called for each map and fades the panel in, relying on _panel having been set
 * in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ThriftDataModel;
using System.Linq;

[RequireComponent(typeof(UIPanel))]
public class MissionLocationSelector : MonoBehaviour {
	private const string specialAreaButtonText = "SPECIAL\nAREA";
	private const string normalAreaButtonText = "NORMAL\nAREA";
	private const string eventAreaButtonText = "EVENT\nAREA";
	
	public UILabel locationName;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject rightObjectFirstTime;
	public GameObject comingSoonButton;
	public UIButton specialAreaButton;
	public UILabel specialAreaButtonLabel;
	public UISprite specialAreaButtonSprite;
	public MissionEventPanelController missionEventPanel;
	public GameObject eventTimerObject;
	public UILabel eventTimer;
	public UILabel eventTimerHeading;
	
	private UIPanel _panel;
	
	public void SetLocationInfo(int mapId, bool firstMap, bool lastMap, bool comingSoon, bool showRightButtonHelp, bool isSpecial) {
		// fade in
		Holoville.HOTween.HOTween.To(_panel, 0.5f, "alpha", 1f);
		
		SetLocationName(mapId);
		SetSpecialAreaButton(isSpecial);
		// The left button shows on every map except the first; on the first map it also shows
		// outside the special area when the special area button is both active and enabled.
		leftButton.SetActive(!firstMap || (firstMap && !isSpecial && specialAreaButton.gameObject.activeSelf && specialAreaButton.isEnabled));
		comingSoonButton.SetActive(comingSoon);
		// The right button shows when the map is not last, not coming soon and needs no help
		// arrow; on the last map it shows only in the special area.
		rightButton.SetActive((!lastMap && !comingSoon && !showRightButtonHelp) || (lastMap && isSpecial));
		// The first-time object replaces the right button whenever help should be shown.
		rightObjectFirstTime.SetActive(!lastMap && !comingSoon && showRightButtonHelp);
		
		// Show Event Dashboard hud on particular label
		missionEventPanel.gameObject.SetActive(PlayerInventory.IsEventAreaUnlocked);
		
		// The event panel shows details only when the running event belongs to this map; otherwise
		// its details are cleared and it is hidden.
		if(PlayerInventory.IsEventAreaUnlocked) {
			var currentEvent = DataModelManager.Instance.DataModel.CurrentlyRunningEvent;
			if(currentEvent != null && currentEvent.MapId == mapId) {
				missionEventPanel.UpdateDetails(currentEvent.EventId);
				missionEventPanel.ShowPanel ();
			}
			else {
				missionEventPanel.UpdateDetailsNoEvent();
				missionEventPanel.HidePanel ();
			}
		}
	}

	private bool EnableSpecialAreaButton
	{
		// The button is enabled when at least one map has an Order greater than 0.
		get { return (DataModelManager.Instance.DataModel.Maps.Values.ToList().Find(m => m.Order > 0) != null); }
	}

	// Awake is called when the script instance is being loaded.
	void Awake () {
		eventTimerObject.SetActive(false);
		// start out with 0 alpha
		_panel = GetComponent<UIPanel>();
		_panel.alpha = 0f;
		StartupManager.Instance.Callback (Startup);
	}

	/// <summary>
	/// Updates the text once a second until SmartFormattedTimeRemaining returns null, then hides
	/// the timer. The first pass shows an empty string for one second before the first value
	/// appears.
	/// </summary>
	IEnumerator ShowEventTimer(string endTime) {
		eventTimerObject.SetActive (true);
		eventTimerHeading.text = "EVENT ENDS IN";
		string timeLeft = string.Empty;
		do {
			eventTimer.text = timeLeft;
			yield return new WaitForSeconds(1);
			timeLeft = TimeUtility.SmartFormattedTimeRemaining(endTime);
		} while(timeLeft != null);
		
		eventTimerObject.SetActive (false);
		yield break;
	}
	
	void Startup()
	{
		// Visible when an event is both unlocked and accessible, or when the special area is
		// unlocked.
		specialAreaButton.gameObject.SetActive(((PlayerInventory.IsEventAreaUnlocked && PlayerInventory.IsCurrentEventAccessible)  || PlayerInventory.IsSpecialAreaUnlocked));
		specialAreaButton.isEnabled = EnableSpecialAreaButton;

		if (PlayerInventory.IsCurrentEventAccessible) {
			StartCoroutine(ShowEventTimer( TimeUtility.ConvertToValidFormat(
				DataModelManager.Instance.DataModel.CurrentlyRunningEvent.EndDate) ));
		}
	}
	
	void SetLocationName(int mapId)
	{
		if (DataModelManager.Instance.DataModel.Maps.ContainsKey(mapId))
		{
			locationName.text = DataModelManager.Instance.DataModel.Maps[mapId].MapName;
		}
		else
		{
			// Unknown map ids fall back to a generic label; for example, id 7 shows "MAP 7".
			locationName.text = "MAP " + mapId.ToString();	
		}
	}
	
	void SetSpecialAreaButton(bool isSpecial)
	{
		// Inside the special area the label reads the normal-area text. Outside it, the label
		// reads the event text while an event is running and the special text otherwise. The grey
		// tints below mark the special state.
		specialAreaButtonLabel.text = isSpecial
			? normalAreaButtonText
			: DataModelManager.Instance.DataModel.CurrentlyRunningEvent == null 
				? specialAreaButtonText 
				: eventAreaButtonText;
		specialAreaButtonLabel.color = isSpecial ? Color.white : Color.black;
		specialAreaButtonSprite.color = isSpecial ? Color.grey : Color.white;
		specialAreaButton.defaultColor = isSpecial ? Color.grey : Color.white;
		specialAreaButton.hover = isSpecial ? Color.grey : Color.white;
	}
}
