/*
 * Results panel showing the level score and animating the soft currency earned. After
 * initialization, Start fills the credits icon and score and sets the currency label to 0.
 * DoPostScrollAnimations counts up to the base amount. When the multiplier is above 1, it then
 * shows a boost label and counts the rest up to the full amount in a larger, coloured label.
 */
using System.Collections;
using System.Collections.Generic;
using ThriftProtocol;
using UnityEngine;

public class ScorePanel : ResultsPanel
{
    public UILabel scoreLabel;
    public UILabel softCurrencyLabel;
    public ItemDescriptionButtonController creditsIconController;
    public float rewardHelpPopupAfterTime;
    public UILabel boostLabel;
    public Color boostColor;
    UISceneAudioController audioController;
    
    // Use this for initialization
    IEnumerator Start()
    {
        while(!this.initialized)
            yield return null;   
        
        var reward = Singleton<DataModelManager>.Instance.DataModel.ItemForName("credits");
        creditsIconController.SetDetailsWithItemFirstTimeIconDisplay(reward);
        scoreLabel.text = playerStats.levelScore.ToString(); 
        softCurrencyLabel.text = string.Format("{0}", 0);
        
        audioController = Utilities.GetComponentInParents<UISceneAudioController>(transform);
    }
    
    public override IEnumerator DoPostScrollAnimations() 
    {
        // Runs as soon as the panel is made, before its Start has found the audio controller.
        audioController = Utilities.GetComponentInParents<UISceneAudioController>(transform);
        float multiplier = (float)serverResponse.CombinedSoftCurrencyMultiplier;
        float baseNum = serverResponse.SoftCurrencyGained;
        
        // Example: 300 gained with multiplier 1.5 gives a base of 200; the first count runs 0 to
        // 200 and the second 200 to 300.
        if (multiplier >1.0f )
            baseNum = serverResponse.SoftCurrencyGained/multiplier;
        
        yield return StartCoroutine(PlayScoreAnimations(0, baseNum, .02f));

        yield return new WaitForSeconds(.5f);
        
        if (multiplier > 1.0f )
        {
            boostLabel.gameObject.SetActive(true);
            boostLabel.text = "X " + multiplier + " BOOST";
            softCurrencyLabel.color = boostColor;
            softCurrencyLabel.gameObject.transform.localScale = new Vector3(2,2,1);
            yield return StartCoroutine(PlayScoreAnimations(baseNum, serverResponse.SoftCurrencyGained, .02f));
            softCurrencyLabel.gameObject.transform.localScale = Vector3.one;
        }
    }
    
    IEnumerator PlayScoreAnimations(float startNumber, float finalNumber, float time = .02f)
    {
        float baseNumber = startNumber;
    
        do
        {
            softCurrencyLabel.text = string.Format("{0}", (int)baseNumber);
            // Each pass adds finalNumber times the frame time, so speed follows the target rather
            // than the gap; once within 1 of the target it snaps to it. A target of 0 snaps on the
            // first pass and exits.
            float step = finalNumber * Time.deltaTime;
            baseNumber += step;
            if (baseNumber > (finalNumber-1))
            {
                baseNumber = finalNumber;
            }
            // The tally clip plays on every pass, so longer counts play it more times.
            audioController.PlayOneShot(audioController.GetClip("Score_Tally"));
            yield return new WaitForSeconds(time);
        }
        while (baseNumber < finalNumber);

        softCurrencyLabel.text = string.Format("{0}", (int)finalNumber);
    }
    
    public override bool ShouldShow (PlayerStatTracker playerStats, ThriftProtocol.Mission.MissionFinishResponse serverResponse)
    {
        // Shown when either currency was gained or the level score is positive.
        return serverResponse.SoftCurrencyGained > 0 || playerStats.levelScore > 0;
    }
}
