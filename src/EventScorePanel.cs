/*
 * Plays a post-mission event score summary as one coroutine chain. It counts up the level score,
 * fills a bonus progress bar marked with one label per score band, shows a combined gear and
 * character multiplier, and then tallies the points earned and the running event total. UpdateUI
 * starts the sequence, and StartTweenAnimation runs each count-up in turn. rewardsModel is set
 * during the sequence when rewards exist, and the continue handler reads it to decide between
 * showing a rewards popup and hiding the panel.
 */
using System.Collections;
using UnityEngine;
using ThriftProtocol;
using ThriftDataModel;
using Armor = ThriftDataModel.Armor;
 
public class EventScorePanel : MonoBehaviour
{
    public TweenStat baseScore;
    public TweenStat pointsEarned;
    public TweenStat totalPoints;
    public UIProgressBar bonusProgressBar;
    public UISceneAudioController  audioController;
    public GameObject gearModDisplay;
    public GameObject bonusMultiplierPrefab;
    public UITweener[] startTweens;
    /// <summary>
    /// Null unless this run found rewards; OnEventContinueButtonPressed shows it as a popup if set,
    /// otherwise it just closes the panel.
    /// </summary>
    private EventRewardsPopupModel rewardsModel;

    public void UpdateUI(int levelScore, int pointsObtained, int eventPoints, Mission mission, EventMaster currentEvent)
    {
        // Cleared first so that a previous run's rewards are not shown when this run earns none.
        rewardsModel = null;
        StartCoroutine(UpdateUISequential(levelScore, pointsObtained, eventPoints, mission, currentEvent));
    }
    
    private IEnumerator UpdateUISequential(int levelScore, int pointsObtained, int eventPoints, Mission mission, EventMaster currentEvent)
    {
        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
        UserProfile profile = Singleton<UserProfileManager>.Instance.UserProfile;

        EventPointRewards[] rewardList = dataModel.RewardsForEventPointsEarned(currentEvent.EventId, eventPoints, pointsObtained);
        ScoreToPoints[] pointList = dataModel.ScoreToPointList(mission.MissionId);

        float finalProgressValue = 0;
        float multiplier = 1f;

        // Starts the total at the pre-mission value; the last step of the sequence counts it up
        // from here to eventPoints.
        totalPoints.GetComponent<UILabel>().text = (eventPoints - pointsObtained).ToString("N0");


        if (pointList != null && pointList.Length > 0)
        {
            // The last band's MinScore is the bar's full scale, and a zero is replaced by 1 so the
            // division cannot be by zero. For example, with a last MinScore of 10000 and
            // levelScore 7500 the bar targets 0.75, and higher scores clamp to 1.
            float denominator = pointList[pointList.Length - 1].MinScore == 0 ? 1 : pointList[pointList.Length - 1].MinScore;
            finalProgressValue = Mathf.Clamp01((float)(levelScore) / (float)denominator);
          
            for (int i = 0; i < pointList.Length; i++)
            {
                GameObject g = (GameObject)Instantiate(bonusMultiplierPrefab);

                Utilities.ReparentTransformWRT(bonusProgressBar.backgroundWidget.transform, g.transform);
                // Earlier markers light when the score lies within their MinScore to MaxScore
                // range, but the final marker lights only when the score is above its MaxScore.
                if (i < pointList.Length - 1)
                {
                    g.GetComponentInChildren<ScoreBonusProgressBarLabelController>().SetDetails(pointList[i].ScoreModifier, pointList[i].MinScore, levelScore >= pointList[i].MinScore && levelScore <= pointList[i].MaxScore);
                }
                else
                {
                    g.GetComponentInChildren<ScoreBonusProgressBarLabelController>().SetDetails(pointList[i].ScoreModifier, pointList[i].MinScore, levelScore > pointList[i].MaxScore);
                }

                // Places each marker in proportion to its MinScore; a MinScore of 5000 out of
                // 10000 on a 400-wide background lands at x = 200.
                g.transform.localPosition = new Vector3((pointList[i].MinScore / (float)denominator) * bonusProgressBar.backgroundWidget.width, 0);

                // If bands overlap, the last matching band's modifier wins; if none match,
                // multiplier stays 1.
                if (levelScore >= pointList[i].MinScore && levelScore <= pointList[i].MaxScore)
                {
                    multiplier = (float)pointList[i].ScoreModifier;
                }
            }
        }
        if (rewardList != null && rewardList.Length > 0)
        {
            rewardsModel = new EventRewardsPopupModel(currentEvent.EventId, eventPoints, true, pointsObtained);
        }

        foreach (UITweener t in startTweens)
        {
            t.ResetToBeginning();
            t.PlayForward();
        }
       
        // The intro waits on the first start tween's duration, so startTweens needs at least one
        // entry.
        yield return new WaitForSeconds(startTweens[0].duration);
        yield return StartCoroutine(StartTweenAnimation(baseScore, 0, levelScore));
        float tt = 0;
        // The fill time in seconds equals the target progress, so a full bar takes about one
        // second and a half bar about half a second.
        float maxTime = finalProgressValue;
        while ( tt <= maxTime)
        {
            tt += Time.deltaTime;
            bonusProgressBar.value = Mathf.Clamp01(Mathf.Lerp(0, finalProgressValue, tt / maxTime));
            yield return null;
        }
        yield return new  WaitForSeconds(0.8f);

        EquippedGear currentlyEquiped = profile.CurrentCharacterEquipment;
        // Only slots 0 to 2 are filled (ranged, melee, armor); slot 3 stays null and the null
        // check below skips it.
        GearMod[] eventMods = new GearMod[4];
        WeaponRanged rangedWeapon = dataModel.WeaponsRanged[PlayerInventory.GetRangedWeaponForId(currentlyEquiped.EquippedRangedWeapon, profile.CurrentCharacter.DefinitionId).DefinitionId];
        WeaponMelee meleeWeapon = dataModel.WeaponsMelee[PlayerInventory.GetMeleeWeaponForId(currentlyEquiped.EquippedMeleeWeapon, profile.CurrentCharacter.DefinitionId).DefinitionId];
        Armor armor = dataModel.Armor[PlayerInventory.GetArmorForId(currentlyEquiped.EquippedArmor, profile.CurrentCharacter.DefinitionId).DefinitionId];

        eventMods[0] = dataModel.EventGearModForEvent(new int[] { rangedWeapon.GearMod1, rangedWeapon.GearMod2, rangedWeapon.GearMod3, rangedWeapon.GearMod4, rangedWeapon.GearMod5, rangedWeapon.GearMod6 }, dataModel.CurrentlyRunningEvent);
        eventMods[1] = dataModel.EventGearModForEvent(new int[] { meleeWeapon.GearMod1, meleeWeapon.GearMod2, meleeWeapon.GearMod3, meleeWeapon.GearMod4, meleeWeapon.GearMod5, meleeWeapon.GearMod6 }, dataModel.CurrentlyRunningEvent);
        eventMods[2] = dataModel.EventGearModForEvent(new int[] { armor.GearMod1, armor.GearMod2, armor.GearMod3, armor.GearMod4, armor.GearMod5, armor.GearMod6 }, dataModel.CurrentlyRunningEvent);

        // Characters in the event's bonus group add BonusCharacterMultiplier to the band
        // multiplier. For example, a band multiplier of 1.5 plus a bonus of 0.5 plus one mod
        // Amount of 0.25 gives 2.25.
        float totalGearMod = dataModel.CharacterGroupContainsCharacter(dataModel.CurrentlyRunningEvent.BonusCharacterGroup, profile.CurrentCharacter.DefinitionId) ? multiplier + (float)dataModel.CurrentlyRunningEvent.BonusCharacterMultiplier : multiplier;
        for (int i = 0; i < eventMods.Length; i++)
        {
            if(eventMods[i] != null)
            {
                totalGearMod += (float)eventMods[i].Amount;
            }   
        }
        // The mod display plays only for a positive total, and the tally waits for its scale tween
        // to finish.
        if (totalGearMod > 0)
        {
            Utilities.FireAllNGUITweens(gearModDisplay);
            gearModDisplay.GetComponentInChildren<GearDetailModHolder>().SetSimpleDetails(totalGearMod);
            yield return new WaitForSeconds(gearModDisplay.GetComponent<TweenScale>().duration);
        }
        yield return StartCoroutine(StartTweenAnimation(pointsEarned, 0, pointsObtained));
        yield return StartCoroutine(StartTweenAnimation(totalPoints, eventPoints - pointsObtained, eventPoints));
    }


    private IEnumerator StartTweenAnimation(TweenStat tweener, int start, int end)
    {
        tweener.startVal = start;
        tweener.endVal = end;
        tweener.ResetToBeginning();
        tweener.PlayForward();
        // Polls until the tween component disables itself, playing the tally clip every 0.1 s,
        // then pauses one second before the caller moves on.
        while (tweener.enabled)
        {
            audioController.PlayOneShot(audioController.GetClip("Score_Tally"));
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1f);
    }

    private void OnClose()
    {
        gameObject.SetActive(false);
    }

    private void OnEventContinueButtonPressed()
    {
        if (rewardsModel != null)
        {
            // The override makes closing the rewards popup also hide this panel.
            rewardsModel.onCloseOverride = OnClose;
            PopupManager.Show(rewardsModel);
        }
        else
        {
            OnClose();
        }
    }
}
