/*
 * Drives the character detail scene: it shows the current character's hit points, ranged and melee
 * damage, edge text and XP, spins and transforms its turntable model, and runs the evolve and gold
 * level-up flows. The stats are drawn once the StartupManager callback fires and again after each
 * change. Both flows pass through UpdateCharacterStats, which reads the old values back from the
 * labels into the scene model. StartTweenText then animates the labels from the old values to the
 * new ones and calls UpdateUI again when the hit-point tween ends. preXp holds the XP last shown,
 * so UpdateXpBar can animate the gain and detect a level-up.
 */
using ThriftProtocol;
using UnityEngine;
using System;
using System.Collections;
using ThriftDataModel;
using Character = ThriftProtocol.Character;

public class CharacterDetailSceneController : GameSceneController<CharacterDetailSceneModel>
{
    public UILabel characterHp;
    public UILabel characterRanged;
    public UILabel characterMelee;
    public UILabel edgeDescription;
    public SwipeGestureController gestureController;
    public ButtonController changeFormButton;
    public UITweener[] evolveTweens;
    public ButtonController charEvolveButton;
    public UISceneAudioController audioController;
    public CharacterNameXpController charNameXpController;

    public ButtonController levelUpQureyButton;
    public ButtonController levelUpPurchaseButton;
    public ButtonController levelUpCloseButton;
    public UILabel levelUpCostText;

    private CharacterLevelEvolution currCharacterEvolution;
    private CharacterTurntableController turntableController;
    /// <summary>
    /// The current character's XP as last displayed. It is set after startup and after each XP bar
    /// animation, and subtracted from the new XP to get the gain.
    /// </summary>
    private int preXp;
    /// <summary>
    /// True while the transformer model is in its car form; the transform button toggles it.
    /// </summary>
    private bool carMode = false;

    /// <summary>
    /// Multiplies the XP bar fill rate in UpdateXpBar, so higher values fill the bar faster.
    /// </summary>
    public float levelUpSpeed = 0.8f;

    public override void Awake()
    {
        base.Awake();

        // Observer the session ready callback

        Singleton<StartupManager>.Instance.Callback(() =>
        {
            SessionReadyCallback();
        });
    }

    void Start()
    {
        // The turntable controller is fetched from the persistent scene objects, not from this
        // GameObject.
        turntableController = GetComponent<PersistentSceneObjects>().GetPersistentObjectComponent<CharacterTurntableController>();
        gestureController.dragDelegate = this.DragInput;

        carMode = false;
        turntableController.PlayTurntableAnimation("FightingPose", 1f);
        turntableController.audioController = audioController;

        // Button and UI input stay blocked until any transform animation running at scene start
        // has finished.
        StartCoroutine(TransformButtonEnablerControl());

        Singleton<StartupManager>.Instance.Callback(() =>
        {
            // Records the starting XP once the session is ready; it is the baseline for the first
            // XP gain.
            preXp = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.Xp;
        });

        // Init UI states
        levelUpPurchaseButton.gameObject.SetActive(false);
        // The level-up controls start closed: only the query button is visible, the purchase
        // button is hidden, and the close button is tweened back and disabled.
        levelUpCloseButton.GetComponent<UITweener>().PlayReverse();
        levelUpCloseButton.Enable(false);
    }

    private void DragInput(Vector2 input)
    {
        turntableController.InteractWithTurntableModel(input);
    }

    private void OnTransformButtonPressed()
    {
        // The form is flipped before the turntable is told, then input is blocked again until the
        // new animation ends.
        carMode = !carMode;
        turntableController.TransformTransformer(carMode);
        StartCoroutine(TransformButtonEnablerControl());
    }

    private IEnumerator TransformButtonEnablerControl()
    {
        changeFormButton.Enable(false);
        // Input is blocked globally while the transformer animates and released once
        // IsTransformerAnimating returns false. Each StartBlockingInput here is matched by one
        // StopBlockingInput.
        UICamera.StartBlockingInput();

        while (turntableController.IsTransformerAnimating())
        {
            yield return null;
        }

        changeFormButton.Enable(true);
        UICamera.StopBlockingInput();
    }

    private void OnBeginTransitionOut()
    {
        base.OnBeginTransitionOut();

        if (turntableController != null)
        {
            // Model rotations are reset only when a turntable was found, but the drag delegate is
            // always cleared so drags stop reaching the turntable.
            turntableController.ResetAllModelRotations();
        }
        gestureController.dragDelegate = null;
    }

    public override void OnEndTransitionIn()
    {
        base.OnEndTransitionIn();

        GetComponent<SceneTurntableController>().Refresh();
    }

    // Session ready callback

    protected void SessionReadyCallback()
    {
        // A null profile after startup is treated as a load timeout: a popup asks the user to
        // retry and the stats are left unfilled.
        if (Singleton<UserProfileManager>.Instance.UserProfile == null)
        {
            StandardPopupDataModel model =            StandardPopupDataModel.Ok("Character load timeout",
                                                        "Please retry",
                                                        StandardPopupDataModel.StandarPopupType.Normal);
            PopupManager.Show(model);
            return;
        }

        UpdateUI();
    }

    // Update character's level, experience... etc
    public void UpdateUI()
    {
        UserProfile profile = Singleton<UserProfileManager>.Instance.UserProfile;
        Character currentCharacter = profile.CurrentCharacter;

        // "N0" formats with group separators and no decimals in the current culture, for example
        // 1250 as "1,250". UpdateCharacterStats parses these labels back, so the format must match
        // the parsing there.
        characterHp.text = currentCharacter.Hp.ToString("N0");
        characterRanged.text = currentCharacter.DpRanged.ToString("N0");
        characterMelee.text = currentCharacter.DpMelee.ToString("N0");

        edgeDescription.text = Singleton<DataModelManager>.Instance.DataModel.Characters[currentCharacter.DefinitionId].EdgeDescription;
        // An XP offset of 0 shows the character's current XP unchanged; UpdateXpBar passes
        // negative offsets while it animates.
        charNameXpController.UpdateStats(currentCharacter, 0);

        // Every evolve tween is stopped and rewound, so the highlight plays only when the checks
        // below call for it.
        foreach (UITweener tween in evolveTweens)
        {
            tween.enabled = false;
            tween.ResetToBeginning();
        }

        CharacterLevelEvolution nextEvolve = PlayerInventory.GetNextCharacterEvolution(currentCharacter);

        // The evolve button is enabled whenever a next evolution exists, but the highlight tweens
        // play only once the character is at its max level.
        if (nextEvolve != null)
        {
            charEvolveButton.Enable(true);

            if (currentCharacter.Level >= currentCharacter.MaxLevel)
            {
                foreach (UITweener tween in evolveTweens)
                {
                    tween.PlayForward();
                }
            }
        }
        else
        {
            charEvolveButton.Enable(false);
            // With no further evolution, the XP text is set directly to the end colour of its
            // TweenColor.
            charNameXpController.currentExp.color = charNameXpController.currentExp.GetComponent<TweenColor>().to; ;
        }

        // The level-up query button is shown and enabled only below max level; at max level it is
        // hidden.
        bool shouldEnableLevlUpButton = currentCharacter.Level < currentCharacter.MaxLevel;
        if(shouldEnableLevlUpButton)
        {
            levelUpQureyButton.gameObject.SetActive(true);
            levelUpQureyButton.Enable(true);
        }
        else
        {
            levelUpQureyButton.gameObject.SetActive(false);
        }
    }

    public void OnUpgradeButtonPressed()
    {
        // The upgrade popup reports back through the two callbacks: success leads to the stats
        // popup, and failure only refreshes the UI.
        PopupManager.Show(new CharacterUpgradePopupSceneModel()
        {
            scene = SceneRegistry.Scene.CharacterUpgradePopup,
            callbackCharacterEvolutionSuccess = new System.Action(CharacterEvolutionSuccess),
            callbackCharacterEvolutionFailure = new System.Action(CharacterEvolutionFailed)
        });
    }

    public void CharacterEvolutionSuccess()
    {
        audioController.PlayOneShot(audioController.GetClip("Upgrade_Character"));
        // The scene model carries the name and the old and new stats into the stats popup, so
        // UpdateCharacterStats must run before the popup is shown.
        model.characterName = charNameXpController.characterName.text;

        UpdateCharacterStats();

        CharacterUpgradeStatsModel characterUpgradeStatsModel = new CharacterUpgradeStatsModel();
        characterUpgradeStatsModel.scene = SceneRegistry.Scene.CharacterUpgradeStats;
        characterUpgradeStatsModel.charDetailSceneModel = model;

        characterUpgradeStatsModel.title = "EVOLVED!";
        characterUpgradeStatsModel.message = string.Empty;
        characterUpgradeStatsModel.rightLabel = "CONTINUE";
        // The stat labels start counting up only when the user presses CONTINUE.
        characterUpgradeStatsModel.rightAction = new System.Action(StartTweenText);
        characterUpgradeStatsModel.leftLabel = string.Empty;
        characterUpgradeStatsModel.leftAction = null;
        PopupManager.Show(characterUpgradeStatsModel);
    }

    public void UpdateCharacterStats()
    {
        UserProfile profile = Singleton<UserProfileManager>.Instance.UserProfile;
        Character currentCharacter = profile.CurrentCharacter;

        // Animates the XP gained since the last display; for example, Xp 1500 with preXp 1200
        // animates 300.
        StartCoroutine(UpdateXpBar(currentCharacter.Xp-preXp));

        // The old stat values are parsed back from the labels, which still show the pre-change
        // numbers in "N0" format; for example "1,250" gives 1250. They are parsed with the same
        // culture that formatted them.
        model.hp = int.Parse(characterHp.text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
        // Each increase is the new value minus the old one; for example, 1400 HP against a label
        // reading "1,250" gives hpInc 150.
        model.hpInc = currentCharacter.Hp - model.hp;
        model.rangedDmg = int.Parse(characterRanged.text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
        model.rangedDmgInc = currentCharacter.DpRanged - model.rangedDmg;
        model.meleeDmg = int.Parse(characterMelee.text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
        model.meleeDmgInc = currentCharacter.DpMelee - model.meleeDmg;
        // maxLevel holds the current level and maxLevelInc the levels left to the max; for
        // example, level 10 of 15 gives 10 and 5.
        model.maxLevel = currentCharacter.Level;
        model.maxLevelInc = currentCharacter.MaxLevel - currentCharacter.Level;
    }

    public void CharacterEvolutionFailed()
    {
        UpdateUI();
    }

    public void StartTweenText()
    {
        // The evolve button stays disabled during the count; the UpdateUI call when the HP tween
        // finishes sets it again.
        charEvolveButton.Enable(false);

        // Each label counts from its old value to the old value plus the increase, which is the
        // new value.
        TweenStat tweenerHp = SetupTween(characterHp, model.hp, model.hp + model.hpInc);
        TweenStat tweenerRanged = SetupTween(characterRanged, model.rangedDmg, model.rangedDmg + model.rangedDmgInc);
        TweenStat tweenerMelee = SetupTween(characterMelee, model.meleeDmg, model.meleeDmg + model.meleeDmgInc);

        // Only the hit-point tween triggers the refresh, which rewrites all three labels in "N0"
        // format.
        EventDelegate.Add(tweenerHp.onFinished, UpdateUI);

        tweenerMelee.PlayForward();
        tweenerRanged.PlayForward();
        tweenerHp.PlayForward();
    }

    private TweenStat SetupTween(UILabel label, int startVal, int endVal)
    {
        TweenStat tweener = label.gameObject.GetComponent<TweenStat>();

        // A label without a TweenStat yields null and is left untouched.
        if (tweener == null)
        {
            return tweener;
        }

        // The label's own object receives the tween's events.
        tweener.eventReceiver = label.gameObject;
        tweener.ResetToBeginning();
        tweener.startVal = startVal;
        tweener.endVal = endVal;

        return tweener;
    }

    public void OnLevelUpButtonQuried()
    {
        // The counter is above zero while a level-up request is in flight, and presses are ignored
        // until it returns to zero.
        if (model.waitingForServerChangeStatus > 0) return;

        Character currentCharacter = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter;

        int cost = model.LevelUpCost(currentCharacter);

        // A non-negative cost opens the purchase step with the cost shown; a negative cost resets
        // the buttons and leaves the query button disabled.
        if(cost >= 0)
        {
            levelUpQureyButton.gameObject.SetActive(false);
            levelUpPurchaseButton.gameObject.SetActive(true);
            levelUpCloseButton.Enable(true);
            levelUpCostText.text = cost.ToString();
            levelUpCloseButton.GetComponent<UITweener>().PlayForward();
        }
        else
        {
            ResetLevelUpButton();
        }

    }

    public void OnLevelUpCloseButtonPressed()
    {
        ResetLevelUpButton(true);
    }

    /// <summary>
    /// isEnabled only decides whether the query button can be pressed again; it defaults to false.
    /// </summary>
    public void ResetLevelUpButton(bool isEnabled = false)
    {
        levelUpCloseButton.GetComponent<UITweener>().PlayReverse();
        levelUpCloseButton.Enable(false);
        levelUpQureyButton.gameObject.SetActive(true);
        levelUpPurchaseButton.gameObject.SetActive(false);
        levelUpCostText.text = string.Empty;
        levelUpQureyButton.Enable(isEnabled);
        // Marks the label inside the query button as changed so that it redraws after the button
        // is shown again.
        levelUpQureyButton.GetComponentInChildren<UILabel>().MarkAsChanged();

    }


    private void AddGold()
    {
        PopupManager.Show(new StoreCurrencySceneModel()
        {
            scene = SceneRegistry.Scene.StoreCurrency
        });
    }

    public void OnLevelUpButtonPurchasePressed()
    {
        if (model.waitingForServerChangeStatus > 0) return;

        Character currentCharacter = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter;

        int cost = model.LevelUpCost(currentCharacter);

        // With too little gold, a confirmation popup whose action opens the currency store through
        // AddGold is shown, and the query button is re-enabled for another try.
        if (Singleton<UserProfileManager>.Instance.UserProfile.CurrentGold() < cost)
        {
            PopupManager.Show(new ConfirmationPopupDataModel(Singleton<DataModelManager>.Instance.DataModel.Items[103], Singleton<UserProfileManager>.Instance.UserProfile.CurrentGold(), cost, null, new System.Action(this.AddGold), null)
            {
                scene = SceneRegistry.Scene.ConfirmationPopupScene
            });
            ResetLevelUpButton(true);
        }
        else
        {
            // With enough gold, the buttons are reset with the query button disabled, the counter
            // is raised, and a loading popup stays up until the server callback.
            ResetLevelUpButton();

            // The request identifies the character by its instance id.
            ThriftProtocol.Equipment.UpgradeGearRequest request = new ThriftProtocol.Equipment.UpgradeGearRequest()
            {
                ItemId = currentCharacter.InstanceId
            };

            model.waitingForServerChangeStatus++;

            int id = LoadingPopupManager.Show(0f, string.Empty);

            // The callback hides the loader, reads the old stats from the labels and animates them
            // to the new values. It lowers the counter last, so new presses are accepted only
            // after that.
            InventoryHelpers.LevelUpCharacter(request, cost, () =>
            {
                LoadingPopupManager.Hide(id);

                UpdateCharacterStats();
                StartTweenText();

                model.waitingForServerChangeStatus--;
            });
        }
    }

    public IEnumerator UpdateXpBar(float xpGained)
    {
        Character currCharacter = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter;
        float xpVal = xpGained;
        // Each frame the remaining gain drops by the XP figure for the level reached at that
        // point, times the frame time and levelUpSpeed. With levelUpSpeed 0.8, for example, 80% of
        // that figure is consumed per second. The loop ends once the remainder goes below zero.
        while (xpVal >= 0.0f)
        {
            int xpNeevaded = PlayerInventory.GetLevelXpRequired(currCharacter, Singleton<DataModelManager>.Instance.DataModel, Singleton<DataModelManager>.Instance.DataModel.GetLevelForXp(currCharacter.Xp - (int)xpVal) - currCharacter.Level);
            xpVal -= xpNeevaded * Time.deltaTime * levelUpSpeed;
            // The offset is minus the XP still to be added, clamped at zero, so the bar shows the
            // current XP minus the remainder and finishes at the current XP.
            charNameXpController.UpdateStats(currCharacter, -(int)Mathf.Max(0, xpVal));
            yield return null;
        }

        // The level-up effect and sound play only if the current level is above the level for the
        // XP before the gain; preXp then moves to the current XP.
        if (currCharacter.Level > Singleton<DataModelManager>.Instance.DataModel.GetLevelForXp(preXp))
        {
            StartCoroutine(charNameXpController.LevelUpEffect());
            audioController.PlayOneShot(audioController.GetClip("Character_Level_Up"));
        }
        preXp = currCharacter.Xp;
    }
}
