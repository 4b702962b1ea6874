/*
 * Shows a character's level-up stats scene. The name and start values appear first; then the
 * level, hit-point, ranged and melee increases count up one after another with a tick sound. A
 * timed scan-line effect and the turntable level-up effects run alongside the counting. The
 * continue button stays disabled until the effects timer ends. Everything starts from the
 * StartupManager callback, and leaving returns to the previous scene or to an override scene named
 * in the model.
 */
using System.Collections;
using UnityEngine;

public class CharacterLevelupStatsController : GameSceneController<CharacterLevelupStatsModel>
{
    public UILabel labelHP;
    public UILabel labelHpInc;
    public UILabel labelRangedDmg;
    public UILabel labelRangedDmgInc;
    public UILabel labelMeleeDmg;
    public UILabel labelMeleeDmgInc;
    public UILabel labelLevel;
    public UILabel labelLevelInc;
    public UILabel labelCharacterName;

    public ButtonController continueButton;

    /// <summary>
    /// Seconds from the start until the scan-line and turntable effects begin.
    /// </summary>
    public float animationTriggerDelay;
    /// <summary>
    /// Seconds after the effects start before the continue button is enabled.
    /// </summary>
    public float waitTimeAfterAnimation;
    /// <summary>
    /// Seconds the scan-line post effect stays on.
    /// </summary>
    public float scanLineDeactivationTime;

    void Start()
    {
        continueButton.Enable(false);

        //Observer the session ready callback
        Singleton<StartupManager>.Instance.Callback(() =>
        {
            StartCoroutine(SessionReadyCallback());
        });
    }

    private IEnumerator SessionReadyCallback()
    {
        // Without a model, a default one is set so the labels below have values to read.
        if(model == null)
        {
            SetModel(new CharacterLevelupStatsModel());
        }

        CharacterLevelupStatsModel currentModel = (CharacterLevelupStatsModel)sceneModel;

        labelCharacterName.text = currentModel.charName.ToUpper();
        labelHP.text = currentModel.startHp.ToString();
        labelMeleeDmg.text = currentModel.startMeleeDmg.ToString();
        labelRangedDmg.text = currentModel.startRangedDmg.ToString();
        labelLevel.text = currentModel.startLevel.ToString();

        // The effects run in parallel, while each tween below waits for the previous one to
        // finish.
        StartCoroutine(PlayAnimations());

        // The level counts from the start level to the end level. The other stats count their
        // increase from 0; for example, start HP 1000 and end HP 1150 count from 0 to 150.
        yield return StartCoroutine(StartTweenAnimation(labelLevelInc.GetComponent<TweenStat>(),
                                        currentModel.startLevel, currentModel.endLevel));

        yield return StartCoroutine(StartTweenAnimation(labelHpInc.GetComponent<TweenStat>(),
                                        0, currentModel.endHp - currentModel.startHp));

        yield return StartCoroutine(StartTweenAnimation(labelRangedDmgInc.GetComponent<TweenStat>(),
                                                    0, currentModel.endRangedDmg - currentModel.startRangedDmg));

        yield return StartCoroutine(StartTweenAnimation(labelMeleeDmgInc.GetComponent<TweenStat>(),
                                                    0, currentModel.endMeleeDmg - currentModel.startMeleeDmg));
    }

    private IEnumerator PlayScanLinePP()
    {
        Camera turntableCamera = GetComponent<PersistentSceneObjects>().GetPersistentObjectComponent<CharacterTurntableController>().TurntableCamera;
        ScanLine scanLinePP = turntableCamera.GetComponent<ScanLine>();
        // The post effect is reset, enabled, and turned off again after scanLineDeactivationTime.
        scanLinePP.Reset();
        scanLinePP.enabled = true;
        GetComponent<UISceneAudioController>().PlayOneShot(GetComponent<UISceneAudioController>().GetClip("level_up"));
        yield return new WaitForSeconds(scanLineDeactivationTime);
        scanLinePP.enabled = false;
    }

    private IEnumerator PlayAnimations()
    {
        yield return new WaitForSeconds(animationTriggerDelay);

        StartCoroutine(PlayScanLinePP());

        GetComponent<PersistentSceneObjects>().GetPersistentObjectComponent<CharacterTurntableController>().PlayCharacterLevelUpEffects();


        yield return new WaitForSeconds(waitTimeAfterAnimation);

        continueButton.Enable(true);
    }

    public override void OnEndTransitionIn()
    {
        base.OnEndTransitionIn();
        GetComponent<SceneTurntableController>().Refresh();
    }

    private IEnumerator StartTweenAnimation(TweenStat tweener, int start, int end)
    {
        UISceneAudioController audioController = GetComponent<UISceneAudioController>();

        tweener.startVal = start;
        tweener.endVal = end;
        tweener.ResetToBeginning();
        tweener.PlayForward();

        // Plays the stat_increase sound every 0.1 seconds while the tween is still enabled, then
        // pauses one second before the next stat.
        while(tweener.enabled)
        {
            audioController.PlayOneShot(audioController.GetClip("stat_increase"));
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1f);
    }

    private void OnQuit()
    {
        // _NULL means no override, so one scene is popped; otherwise the scene stack pops back to
        // the override, passing its model when one is given.
        if( model.popSceneOverride == SceneRegistry.Scene._NULL )
        {
            SceneTransitionManager.PopScene();
        }
        else if( model.popSceneModelOverride != null )
        {
            SceneTransitionManager.PopToScene(model.popSceneOverride, model.popSceneModelOverride);
        }
        else
        {
            SceneTransitionManager.PopToScene(model.popSceneOverride);
        }
    }
}
