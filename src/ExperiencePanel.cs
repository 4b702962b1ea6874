/*
 * Drives the character XP bar on the reward screen. Start waits until ResultsPanel.Initialize has
 * run, turns on the boost label and boost sprite when the combined multiplier exceeds 1, and
 * offsets the bar by minus the XP just gained. DoPostScrollAnimations then shrinks that offset to
 * zero frame by frame, and plays the level-up clip if the server reported a level-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftProtocol.Mission;
using ThriftProtocol;

/*! Used in the RewardScreen
 */
public class ExperiencePanel : ResultsPanel
{
		public CharacterNameXpController characterNameXpController;
		public float levelUpSpeed;
		public UILabel boostLabel;
        public UISprite barFrontground;

		private double multiplier;

		IEnumerator Start()
		{
				while(initialized == false)
						yield return null;
		
				Character currCharacter = UserProfileManager.Instance.UserProfile.CurrentCharacter;
                multiplier = serverResponse.CombinedXpMultiplier;
                if (multiplier > 1)
                {
                    boostLabel.gameObject.SetActive(true);
                    boostLabel.text = "X " + multiplier + " BOOST";
                    barFrontground.spriteName = "char_xp_bar_boost";
                }
				// The negative offset is the starting point that DoPostScrollAnimations later
				// counts back up to zero.
				characterNameXpController.UpdateStats(currCharacter, -serverResponse.XpGained);
		}
		
		public override IEnumerator DoPostScrollAnimations()
		{
			UISceneAudioController audioController = Utilities.GetComponentInParents<UISceneAudioController>(transform);
			
			Character currCharacter = UserProfileManager.Instance.UserProfile.CurrentCharacter;

			float xpVal = serverResponse.XpGained;
			
			int xp;
			int levelForXp;
			int levelXpRequired;
			
			while(xpVal >= 0)
			{
				xp = currCharacter.Xp - (int)xpVal;
				levelForXp = DataModelManager.Instance.DataModel.GetLevelForXp(xp);
				levelXpRequired = PlayerInventory.GetLevelXpRequired(currCharacter, DataModelManager.Instance.DataModel, levelForXp - currCharacter.Level);
				// The step scales with the XP needed for the level currently shown, so the bar
				// moves about levelUpSpeed levels per second whatever the level size. For example,
				// 500 XP needed, deltaTime 0.02 and speed 0.5 removes 5 XP per frame.
				xpVal -= (levelXpRequired * Time.deltaTime * levelUpSpeed);
				
				int xpGained = (int)(-Mathf.Max(0, xpVal));
				characterNameXpController.UpdateStats(currCharacter, xpGained);
				
				yield return null;
			}
		
			if (serverResponse.LevelUp)
			{
				audioController.PlayOneShot(audioController.GetClip("Character_Level_Up"));
			}
		}

		public override bool ShouldShow(PlayerStatTracker playerStats, MissionFinishResponse serverResponse)
		{
			return true;
		}
}
