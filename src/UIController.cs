/*
 * Drives the in-level HUD each frame once stat tracking is on: the health gauge and label, score,
 * mission time bar with a countdown near the end, combo label, boss health bars and spark counts.
 * Other code pushes state in through public methods such as SetCurrentBossHPValue,
 * SetupUIForObjectiveType and UpdateObjectiveProgress, which LateUpdate or the objective manager
 * then display. MissionTimer must be assigned before tracking starts, because LateUpdate reads it
 * without a null check. Hide and UnHide toggle the whole HUD, and the actual deactivation is
 * deferred to the end of the frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIController : MonoBehaviour {

	public PlayerStatTracker	playerStats;
	public UISlider				progressBar;
	public UILabel				comboLabel;
    public UILabel              levelScore;
    public UILabel              bossNameLabel;
    public UIObjectiveManager   objectiveManager;
	public UIActionButtonManager buttonManager;
	public UISlider 			bossBar;
    public UISlider             bossBarLag;
	public MeshRenderer			healthCurrent;
	public MeshRenderer			healthDrain;
	public float 				damageDrainRate;
	public UILabel              blueSparkCount;
	public UILabel              greenSparkCount;
	public UILabel              redSparkCount;
	private PlayerCollectiblesHandler collection;
	private ComboController	combo;
	/// <summary>
	/// Fraction from 0 to 1 shown by the drain bar. It starts full and only ever moves down toward
	/// current health, so it never rises again after healing.
	/// </summary>
	private float			drainValue = 1;
	
	private bool debugDisable = false;
    
    public GameObject healthUI;
    public GameObject healthLabel;
    public UILabel timeRemainLabel;
    public GameObject timeRemain;
    /// <summary>
    /// Set once the final countdown has started, so LateUpdate starts it only once for this
    /// controller.
    /// </summary>
    private bool triggerTimeCountDown = false;
	
    /// <summary>
    /// Boss health fraction set by SetCurrentBossHPValue and copied to the bars by
    /// UpdateBossHealth.
    /// </summary>
    private float currentBossHPValue;
	
	MissionTimer missionTimer;
	
	public MissionTimer MissionTimer {
		get { return missionTimer; }
		set { missionTimer = value; }
	}

	public GameObject HUD;
	public Color HpLabelColor1;
	public Color HpLabelColor2;

	Countdown countdown;

	// Use this for initialization
	void	Start () {
		
        // Shows the loading screen at start. ShowIntro later waits for it to fade.
        PersistentSceneObjects persistObjs = GetComponent<PersistentSceneObjects>();
        MinigameLoadingScreenController loadingScreen = persistObjs.GetPersistentObjectComponent<MinigameLoadingScreenController>();
        loadingScreen.ShowLoadingScreen();

        collection = PlayerController.instance.GetComponent<PlayerCollectiblesHandler>();
		combo = PlayerController.instance.GetComponent<ComboController>();
		
        bossBar.gameObject.SetActive( false );
        progressBar.gameObject.SetActive( true );
	}
	
	// Update is called once per frame
	void	LateUpdate () {
		// Nothing updates while tracking is off, so the HUD keeps its last values.
		if( ! playerStats.tracking )
			return;
		
		UpdateHealth();
		
		levelScore.text = "" + playerStats.levelScore;
		progressBar.value = missionTimer.PercentTimeRemaining();
		
		// At 12 seconds or less remaining, this slides in the time panel and starts the countdown;
		// for example, 11.5 seconds left starts a countdown from 11.5. The flag is set after the
		// call because StartCountDownTimer returns early once it is true.
		if( missionTimer.TimeRemaining <= 12 && !triggerTimeCountDown ) {
			ShowTimeRemain();
			StartCountDownTimer( missionTimer.TimeRemaining );
			triggerTimeCountDown = true;
		}
		
		comboLabel.text = "" + combo.currCombo + "X";
		// The combo controller raises this flag and the coroutine clears it before its first
		// yield, so the pulse plays once per crossing.
		if( combo.crossedComboThreshhold ) {
			
			StartCoroutine( showComboThreshhold() );
		}
		
		if( bossBar.gameObject.activeInHierarchy )
        {
			UpdateBossHealth();
		}
		
		blueSparkCount.text = "x" + playerStats.BlueSparkCount;
		greenSparkCount.text = "x" + playerStats.GreenSparkCount;
		redSparkCount.text = "x" + playerStats.RedSparkCount;
	}
	
	void Update () {
		if( debugDisable ) {
			DebugNoRender();
		}
	}
	
	IEnumerator showComboThreshhold() {
		
		combo.crossedComboThreshhold = false;
		TweenScale tweenScale = comboLabel.gameObject.GetComponent<TweenScale>();
		
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		yield return null;
	}
	
	void UpdateHealth() {
		
        Color HPLabelColor = HpLabelColor1;

		// Clamp01 keeps the fraction between 0 and 1. For example, 30 of 100 HP gives 0.3 and an
		// offset of 0.48 - 0.144 = 0.336. At 0.2 or below, 0.5 is added to shift to the other part
		// of the texture, and the label uses the second colour.
		float currentHpPerc = Mathf.Clamp01( PlayerController.instance.GetCurrentHP() / PlayerController.instance.maxHP );
		float subOffset = 0.48f - (0.48f * currentHpPerc);
        if( currentHpPerc <= 0.2f ) {
			
            subOffset += 0.50f;
            HPLabelColor = HpLabelColor2;
        }
		healthCurrent.material.mainTextureOffset = new Vector2(subOffset, 0);
		
		// The drain bar falls by deltaTime * damageDrainRate each frame but Max stops it at
		// current health. For example, with drain 0.8, health 0.5, rate 0.5 and dt 0.1, it becomes
		// 0.75.
		if( drainValue > currentHpPerc )
			drainValue = Mathf.Max( drainValue - Time.deltaTime * damageDrainRate, currentHpPerc );
		
		float drainOffset = 0.48f - (0.48f * drainValue);
		healthDrain.material.mainTextureOffset = new Vector2(drainOffset, 0);
		
        // Uses the first UILabel under healthLabel, including inactive ones. Health between 0 and
        // 1 percent shows as 1%, so any health above zero never reads 0%. The int cast truncates,
        // so 57.9 shows as 57%.
        UILabel[] healthLabelLabel = healthLabel.GetComponentsInChildren<UILabel>(true);
        if( healthLabelLabel.Length > 0) {
            float ahp = currentHpPerc*100;
            if(ahp > 0 && ahp < 1) ahp = 1;
            int iahp = (int)ahp;
            healthLabelLabel[0].text =  iahp.ToString() + "%";
            healthLabelLabel[0].color = HPLabelColor;
        }
	}
	
	void UpdateBossHealth() {
		
		// bossBar jumps to the value at once, while bossBarLag tweens to it over one second after
		// a half-second delay, which draws a trailing bar.
		bossBar.value = currentBossHPValue;
		
        Holoville.HOTween.TweenParms tparms = new Holoville.HOTween.TweenParms().Prop("value", currentBossHPValue).Delay(0.5f);
        Holoville.HOTween.HOTween.To(bossBarLag, 1.0f, tparms);
        
        if(bossBar.value > 0) {
            bossBar.foregroundWidget.alpha = 1;
            bossBarLag.alpha = 1;
        } else {
            // At zero the foreground hides at once. The coroutine hides the lag bar half a second
            // later only if the value is still zero.
            StartCoroutine(HideBossBarCoroutine());
        }
	}

    IEnumerator HideBossBarCoroutine() {
        bossBar.foregroundWidget.alpha = 0;
        yield return new WaitForSeconds(0.5f);
        if(bossBar.value == 0) {
            bossBarLag.alpha = 0;
        }
    }

	/// <summary>
	/// Returns early if the HUD is already inactive or a hide is pending. hudHidden blocks repeat
	/// calls until UnHide. Shooting is ended and transform is cancelled through InputController
	/// before the button sprites are reset.
	/// </summary>
	public void Hide(){
		if(!HUD.activeSelf) return;
		if(hudHidden) return;
		hudHidden = true;
		StartCoroutine(HideHUDCoroutine());
		InputController.instance.OnShootEnd();
		InputController.instance.OnTransformCancel();
		buttonManager.ResetButtonSprites();
	}

	public void UnHide(){
		HUD.SetActive(true);
		buttonManager.ResetButtonSprites();
		hudHidden = false;
	}
	
	//Hide our hud at end of frame.
	//To compensate for menu hiding to begin an objective.
	bool hudHidden = false;
	IEnumerator HideHUDCoroutine() {
		yield return new WaitForEndOfFrame();
		HUD.SetActive(false);
	}

	public void HideActionButtons(){
		buttonManager.HideAll();
	}
	
	public void ShowActionButtons() {
		buttonManager.ShowAll();
	}

	public void ShowHealthReticule( bool val ){
		
		healthCurrent.gameObject.SetActive( val );
		healthDrain.gameObject.SetActive( val );
        healthLabel.SetActive( val );
	}
	
	public void DebugNoRender() {
		Camera testCam = GetComponentInChildren<Camera>();
		testCam.enabled = false;
	}
	
	/// <summary>
	/// Waits for the loading screen fade to finish, then replays the intro text's scale and alpha
	/// tweens from their start. Run it with StartCoroutine.
	/// </summary>
	public IEnumerator ShowIntro() {
		
        PersistentSceneObjects persistantObjs = GetComponent<PersistentSceneObjects>();
        MinigameLoadingScreenController loadScreen = persistantObjs.GetPersistentObjectComponent<MinigameLoadingScreenController>();
        yield return StartCoroutine( loadScreen.FadeLoadingScreen() );
        
		TweenScale tweenScale = objectiveManager.objectiveIntroText.GetComponent<TweenScale>();
		TweenAlpha tweenAlpha = objectiveManager.objectiveIntroText.GetComponent<TweenAlpha>();
		
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
	}
	
	/// <summary>
	/// LevelScore and SurviveLimit append their count to the title text set by
	/// SetObjectiveElements, so that call must come first. Other types show a total and a progress
	/// counter starting at 0. A null objective hides the objective text instead.
	/// </summary>
	public void SetupUIForObjectiveType( ThriftDataModel.Objective objective ) {
		
		if(objective != null) {
			
			objectiveManager.SetObjectiveElements( objective.Type );
			if( objective.Type == ThriftProtocol.ObjectiveType.LevelScore  ) {
				objectiveManager.SetLevelScoreTotalText( objective.Count );

			} else if( objective.Type == ThriftProtocol.ObjectiveType.SurviveLimit) {
                objectiveManager.SetSurviveLimitText( objective.Count );
            
            } else {
				objectiveManager.SetObjectiveTotalText( objective.Count );
				objectiveManager.UpdateObjectiveProgressCount( 0 );
			}
			
			objectiveManager.SetIntroObjectiveText( objective.Description );

		} else {
			objectiveManager.Hide();
		}
	}

	public void UpdateObjectiveProgress( int progress ) {
	
		objectiveManager.UpdateObjectiveProgressCount( progress );
	}
	
	public void ShowObjectiveComplete() {
		objectiveManager.ShowObjectiveComplete();
	}
	
	/// <summary>
	/// Also slides the time-remaining panel away.
	/// </summary>
	public void HideProgressBar() {
		progressBar.gameObject.SetActive( false );
		HideTimeRemain();
	}
	
	/// <summary>
	/// Puts both boss bars back to full, along with the pending value that LateUpdate would
	/// otherwise reapply.
	/// </summary>
	public void ResetBossBar() {
        bossBar.value = 1.0f;
        bossBarLag.value = 1.0f;
        currentBossHPValue = 1.0f;
	}
	
	public void ShowBossBar() {
		bossBar.gameObject.SetActive( true );
	}
	
	public void HideBossBar() {
		bossBar.gameObject.SetActive( false );
	}
	
	public void SetBossName( string bossName ) {
		// A null or empty name leaves the previous label text in place.
		if( bossName != null && bossName != string.Empty) {
			bossNameLabel.text = bossName;
		}
	}
	
	/// <summary>
	/// Takes effect on the next LateUpdate, and only while the boss bar is active.
	/// </summary>
	public void SetCurrentBossHPValue( float value ) {
		currentBossHPValue = value;
	}

    private void ShowTimeRemain() {
        TweenPosition tween = timeRemain.GetComponent<TweenPosition>();
        tween.enabled = true;
        tween.PlayForward();
    }

    private void HideTimeRemain() {
        TweenPosition tween = timeRemain.GetComponent<TweenPosition>();
        tween.PlayReverse();
        timeRemain.transform.Find("TitleLabel").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the time panel for three seconds, then hides it.
    /// </summary>
    public void NotificateTimeRemain() {
        ShowTimeRemain();
        StartCoroutine( StartTimeRemain() );
    }
    private IEnumerator StartTimeRemain() {
        yield return new WaitForSeconds(3f);
        HideTimeRemain();
    }

    /// <summary>
    /// this == null uses Unity's overloaded check, so a destroyed controller does nothing. Any
    /// running countdown is stopped before a new one replaces it, and the callback writes each
    /// formatted time into the label.
    /// </summary>
    private void StartCountDownTimer( float timeLeft ) {
        if( this == null || triggerTimeCountDown ) 
            return;

        if( countdown != null ){
            countdown.Stop();
            countdown = null;
        }

        countdown = new Countdown( timeLeft, Countdown.Format.JustColons, this,
            (string time) =>
            {
                Debug.Log("countdown " + time);
                timeRemainLabel.text = time;
            },
            null
        ).Start();
    }

    void OnDestroy(){
     missionTimer = null;
    }
}
