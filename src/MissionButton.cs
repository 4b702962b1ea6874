/*
 * Drives one mission node on the mission-select map. Lock hides every state overlay and disables
 * the button. Unlock lights one circle per star and shows the character icon for
 * character-specific missions. It then picks a complete, newly unlocked, unlocked or boss overlay
 * by star count, and starts a once-a-second countdown if the mission end date parses. A click
 * walks up the parents to the nearest MissionSelectSceneController to toggle this mission and
 * plays a press sound; when the countdown ends, the whole button is dimmed and disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ThriftDataModel;
using UnityEngine;

public class MissionButton : MonoBehaviour
{
    public int missionId;
	public GameObject locked;
	public GameObject unlocked;
	public GameObject newlyUnlocked;
	public GameObject complete;
	public GameObject[] circle;
    public GameObject characterSpecificFrame;
    public GameObject allCharactersFrame;
    public GameObject bossUnlocked;
    public GameObject noMapRewardAllCharacters;
    public GameObject noMapRewardCharacterSpecific;
    public GameObject timeRemaining;
    public UILabel timeRemainingLabel;
    public ButtonController button;
    public ItemIcon characterSpecificIcon;
    public GameObject pressToPlayPrefab;

    public AudioClip customPressSound;

    public void OnClick()
    {
        Transform nextTransform = transform.parent;
        MissionSelectSceneController root = null;

        // The search starts at the parent, not at this object, and stops at the first ancestor
        // holding the controller or at the top; if none has it, the click only plays a sound.
        do
        {
            root = nextTransform.GetComponent<MissionSelectSceneController>();
            nextTransform = nextTransform.parent;
        }
        while (root == null && nextTransform != null);

        if (root)
        {
            root.ToggleSelection(missionId);
        }

        // A per-button clip wins; otherwise the shared default is used, and only if the globals
        // instance exists.
        AudioClip clip = customPressSound;
        if (clip == null && SharedUIGlobals.FindInstance() != null)
        {
            clip = SharedUIGlobals.Instance.defaultButtonPressSound;
        }
        if (clip)
        { 
            NGUITools.PlaySound(clip);
        }
    }
    
    public void Lock()
    {
        // Uses exactly the first three circles, which Unlock lights one per star.
        for (int i = 0; i < 3; ++i)
            circle[i].SetActive(false);
        
        characterSpecificIcon.gameObject.SetActive(false); 
        allCharactersFrame.SetActive(false);
        characterSpecificFrame.SetActive(false);
        complete.SetActive(false);
        unlocked.SetActive(false);
        newlyUnlocked.SetActive(false);
        bossUnlocked.SetActive(false);
        noMapRewardAllCharacters.SetActive(false);
        noMapRewardCharacterSpecific.SetActive(false);
        
        timeRemainingLabel.text = string.Empty;
        timeRemaining.SetActive (false);
        
        button.Enable(false);
        locked.SetActive(true);
    }

    public void DisplayPressToPlaySprite()
    {
        pressToPlayPrefab.GetComponent<PressToPlayWidget>().CloneAndAttachToWidget(this.allCharactersFrame.transform.parent.GetComponent<UIWidget>());
    }
    
    public void Unlock(int starsUnlocked, Mission mission)
    {
        var isCharacterSpecific = PlayerInventory.IsCharacterSpecificMission( mission );
        var isBossMission = Singleton<DataModelManager>.Instance.DataModel.IsBossMission(mission);
        // Exactly one of the two no-reward frames is shown, and that same frame is the one turned
        // yellow on full completion.
        var noMapReward = isCharacterSpecific ?  noMapRewardCharacterSpecific : noMapRewardAllCharacters;
        
		locked.SetActive(false);
		button.Enable(true);
        noMapReward.SetActive(true);

        // Example: starsUnlocked = 2 lights circles 0 and 1 and hides circle 2.
        circle[0].SetActive(starsUnlocked >= 1);
		circle[1].SetActive(starsUnlocked >= 2);
		circle[2].SetActive(starsUnlocked >= 3);
		
		if (isCharacterSpecific)
        {
            var charGroup = Singleton<DataModelManager>.Instance.DataModel.CharacterGroupMaster[mission.CharacterGroupId];
            characterSpecificIcon.gameObject.SetActive(true);
		    characterSpecificIcon.setIcon(charGroup.Asset, Singleton<DataModelManager>.Instance.DataModel.GetCharacterGroupBundleId(charGroup));
		}

		// Select the appropriate completed / unlocked sprite
		if (starsUnlocked >= 3 )
		{
            // Three or more stars counts as complete, whatever the mission type.
            ChangeFrameColor( noMapReward.GetComponent<UISprite>(), Color.yellow );
			button.ForgetOrigonalColors();
            complete.SetActive(true);
		}
		else if (starsUnlocked <= 0 && !isCharacterSpecific)
		{
		    // Zero stars on a mission open to all characters counts as newly unlocked and is
		    // enlarged 1.5 times; a character-specific mission with zero stars falls through to
		    // the plain unlocked branch.
		    bossUnlocked.SetActive(isBossMission);
            newlyUnlocked.SetActive(!isBossMission);
            this.transform.localScale = transform.localScale * 1.5f;
        }
		else
		{
		    bossUnlocked.SetActive(isBossMission);
		    unlocked.SetActive(!isBossMission);
		}

	    if ( Singleton<UserProfileManager>.Instance.UserProfile.IsFirstMissionUnlockedWithZeroStars() )
	    {
            DisplayPressToPlaySprite();
	    }

        // The timer is shown only if the converted end date parses, and the coroutine receives the
        // converted string.
        var validDateString = TimeUtility.ConvertToValidFormat(mission.EndDate);
        DateTime expireDate;
        if (DateTime.TryParse(validDateString, out expireDate))
        {
            timeRemaining.SetActive (true);
            StartCoroutine(UpdateTimer(validDateString));
        }
    }
    
    private void ChangeFrameColor(UISprite spriteBg, Color col)
    {
        spriteBg.color = col;
        UISprite[] children = spriteBg.GetComponentsInChildren<UISprite>();
        foreach(var sprite in children)
        {
            sprite.color = col;
        }
    }

    IEnumerator UpdateTimer(string endTime)
    {
        // The label stays empty for the first second; the loop ends when the formatter returns
        // null, which is treated as expired.
        var timeLeft = string.Empty;
        do
        {
            timeRemainingLabel.text = timeLeft;
            yield return new WaitForSeconds(1);
            timeLeft = TimeUtility.SmartFormattedTimeRemaining(endTime);
        }while(timeLeft != null);

        timeRemainingLabel.text = "Expired";
        var allWidgets = GetComponentsInChildren<UIWidget>();
        foreach (var w in allWidgets)
        {
            // RGB and alpha are halved together, then alpha is set to 0.95.
            w.color *= .5f;
            w.alpha = .95f;
        }
        button.Enable (false);
    }
}
