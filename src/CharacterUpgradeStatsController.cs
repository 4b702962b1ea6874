/*
 * Fills a stats popup with a character's current values and the increase each would gain. After
 * StartupManager reports the session ready and the profile is present, UpdateUI reads everything
 * from the current popup's CharacterUpgradeStatsModel rather than from the profile; a missing
 * profile shows a retry popup instead.
 */
using System;
using ThriftProtocol;
using ThriftDataModel;
using UnityEngine;
using ThriftProtocol.Equipment;

public class CharacterUpgradeStatsController : StandardPopupController
{

	public UILabel labelHP;
	public UILabel labelHPInc;
	
	public UILabel labelRangedDmg;
	public UILabel labelRangedDmgInc;
	
	public UILabel labelMeleeDmg;
	public UILabel labelMeleeDmgInc;
	
	public UILabel labelMaxLevel;
	public UILabel labelMaxLevelInc;
	
	public UILabel labelCharacterName;
	


	public override void Awake()
	{
		Debug.Log("CharacterUpgradePopupController: Awake");
		base.Awake();
		
		
		Singleton<StartupManager>.Instance.Callback(() => SessionReadyCallback());
	}
	
	protected void SessionReadyCallback()
	{
		// Check for errors or weirdos first
		if (Singleton<UserProfileManager>.Instance.UserProfile == null) {
			// Show the failure popup
			StandardPopupDataModel popupDM = StandardPopupDataModel
			.Ok("Load timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
			
			PopupManager.Show(popupDM);	
		} else {
			this.UpdateUI();
		}

	}
	
	private void UpdateUI()
	{
		// Requires the current popup's model to be a CharacterUpgradeStatsModel; any other type
		// makes the as cast yield null.
		CharacterUpgradeStatsModel sceneModel = PopupManager.CurrentPopupDM as CharacterUpgradeStatsModel;
		
		//Set Character name
		labelCharacterName.text = sceneModel.charDetailSceneModel.characterName.ToUpper();
		
		//Fill UI Elements
		labelHP.text = sceneModel.charDetailSceneModel.hp.ToString();
		// Each increase label gets a "+ " prefix, so an hpInc of 40 shows "+ 40".
		labelHPInc.text = "+ " + sceneModel.charDetailSceneModel.hpInc.ToString();
		
		labelMeleeDmg.text = sceneModel.charDetailSceneModel.meleeDmg.ToString();
		labelMeleeDmgInc.text = "+ " + sceneModel.charDetailSceneModel.meleeDmgInc.ToString();

		labelRangedDmg.text = sceneModel.charDetailSceneModel.rangedDmg.ToString();
		labelRangedDmgInc.text = "+ " + sceneModel.charDetailSceneModel.rangedDmgInc.ToString();
		
		labelMaxLevel.text = sceneModel.charDetailSceneModel.maxLevel.ToString();
		labelMaxLevelInc.text = "+ " + sceneModel.charDetailSceneModel.maxLevelInc.ToString();
	}

}
