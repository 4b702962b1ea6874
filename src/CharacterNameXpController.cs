/*
 * Shows a character's name, level, tier and XP bar, and can preview the effect of adding xpAdd
 * experience before the character holds it. UpdateStats derives the previewed level from DataModel
 * and hands the level and XP differences to PlayerInventory helpers for the bar; LevelUpEffect is
 * a coroutine that plays the level-up tweens and particles for 1.5 seconds.
 */
using System;
using System.Collections;
using ThriftDataModel;
using ThriftProtocol;
using UnityEngine;

public class CharacterNameXpController : MonoBehaviour
{
    public UILabel characterName;
    public UILabel characterXp;
    public UILabel characterLevel;
    public UILabel characterTier;
    public GameObject levelUpLabel;
    public UISprite currentExp;
    public UISprite maxExp;

    public void UpdateStats(ThriftProtocol.Character currCharacter, int xpAdd = 0)
    {
        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
        var newXp = currCharacter.Xp + xpAdd;
        var newLevel = dataModel.GetLevelForXp(newXp);
        // xpDiff always equals xpAdd; levelDiff counts the levels the preview crosses, e.g. level
        // 4 gaining XP that maps to level 6 gives 2.
        var xpDiff = newXp - currCharacter.Xp;
        var levelDiff = newLevel - currCharacter.Level;

        characterName.text = dataModel.Characters[currCharacter.DefinitionId].CharacterName;
        characterLevel.text = "LV. " + newLevel;
        characterTier.text = "TIER " + (currCharacter.EvoCount + 1);

        var nextEvolution = PlayerInventory.GetNextCharacterEvolution(currCharacter);

        if (nextEvolution == null && newLevel == currCharacter.MaxLevel)
        {
            characterXp.text = "MAXIMUM LEVEL REACHED";
            currentExp.width = maxExp.width;
        }
        else if (newLevel < currCharacter.MaxLevel)
        {
            var levelXpRequired = PlayerInventory.GetLevelXpRequired(currCharacter, dataModel, levelDiff);
            var levelXp = PlayerInventory.GetLevelXp(currCharacter, dataModel, levelDiff, xpDiff);

            // Remaining XP is clamped at zero and digit-grouped; 500 required and 320 earned at
            // level 5 shows "180 XP  TO 6".
            var xpToNextString = Math.Max(0, levelXpRequired - levelXp).ToString("N0");
            characterXp.text = xpToNextString + " XP  TO " + (newLevel + 1);

            var normalizedXp = PlayerInventory.GetNormalizedCurrentLevelXp(currCharacter, dataModel, levelDiff, xpDiff);
            // A normalized value of 0.4 against a 300-wide maxExp sprite gives a 120-wide fill.
            currentExp.width = (int)(normalizedXp * maxExp.width);
        }
        else
        {
            // Reached at or past MaxLevel whenever the first branch fails, e.g. at MaxLevel with
            // an evolution still available.
            characterXp.text = "UPGRADE NEEDED!";
            currentExp.width = maxExp.width;
        }
    }

    public IEnumerator LevelUpEffect()
    {
        levelUpLabel.SetActive(true);

        var levelUpLabelTweenAlpha = levelUpLabel.GetComponent<TweenAlpha>();
        levelUpLabelTweenAlpha.PlayForward();
        levelUpLabel.GetComponentInChildren<ParticleSystem>().Play();

        var characterTweenScale = characterLevel.gameObject.GetComponent<TweenScale>();
        // Rewinding before PlayForward lets repeated level-ups replay the tweens from the start.
        characterTweenScale.ResetToBeginning();
        characterTweenScale.PlayForward();

        var characterTweenColor = characterLevel.gameObject.GetComponent<TweenColor>();
        characterTweenColor.ResetToBeginning();
        characterTweenColor.PlayForward();

        yield return new WaitForSeconds(1.5f);
        
        // Rewinding the alpha tween after the wait lets the next call fade the label in again.
        levelUpLabelTweenAlpha.ResetToBeginning();
        levelUpLabel.SetActive(false);
    }
}
