/*
 * Plays the opening cinematic once startup reports login complete, while the asset preloader is
 * polled stage by stage and its progress is shown in a label. Two coroutines start in Awake.
 * IntroStarter waits on startupComplete and then starts the state machine. PollPreloader waits on
 * introStarted, so the stage labels only change once the cinematic is up. Update joins both paths:
 * after IntroCinematicDone marks the cinematic finished, it pushes the main menu if downloads are
 * complete, or fades the cinematic background out and keeps waiting.
 */
using System.Collections;

using FSM;
using UnityEngine;
using ThriftProtocol;

public class OpeningCinematicSceneController : GameSceneController<OpeningCinematicSceneModel>
{
	public FSM.StateMachine stateMachine;
	public State startingState;
	public GameObject StatusContainer;
	public GameObject CinematicPanel;
	public GameObject LoadingPanel;
	
	public GameObject CinematicBackground;
	public GameObject LoadingBackground;
	
	public GameObject LoadingSpinner;
	public UILabel downloadLabel;
	
	public GameObject SlowNetworkConnectionMessage;
	
	bool transitioningToMainMenu = false;
	bool startupComplete = false;
	bool introStarted = false;
	bool stateMachineStarted = false;
	bool stateMachineDone = false;
	bool downloadsComplete = false;
	bool cinematicIntroHidden = false;
	float cinematicIntroTweenOutTime;

	public override void Awake()
	{
        base.Awake();
		
		StartCoroutine(PollPreloader());
		
		StartCoroutine(IntroStarter());

        // Unity's overloaded == makes this true once the controller is destroyed, so a login that
        // completes after the scene is gone changes nothing.
        Singleton<StartupManager>.Instance.LoginCompleteCallback(() =>
        {
            if (this == null)
            {
                return;
            }

            startupComplete = true;
        });
	}

    IEnumerator IntroStarter()
    {
    	while (!startupComplete)
        {
            yield return null;
        }

        StartCinematicIntro();
		
		introStarted = true;
    }
	
	void StartCinematicIntro ()
	{
		CinematicPanel.SetActive(true);
		
		stateMachine.StartAtState(startingState);
		stateMachineStarted = true;
		
		// The wait added to the loading panel is set to 10 seconds with no delays, plays only when
		// this scene is being pushed from, and is not reversible.
		LoadingPanel.AddComponent<SceneTransitionWait>();
		
		SceneTransitionWait wait = LoadingPanel.GetComponent<SceneTransitionWait>();
		wait.duration = 10f;
		wait.playsWhen = SceneTransition.PlaysWhen.WhenBeingPushedFrom;
		wait.reversible = false;
		wait.delayIn = 0;
		wait.delayOut = 0;
	}
	
	public void Update()
    {
    	// All three conditions must hold, and transitioningToMainMenu keeps the menu push to a
    	// single coroutine even though Update runs every frame.
    	if(stateMachineStarted && !transitioningToMainMenu && stateMachineDone)
		{
			if(downloadsComplete)
			{
				if(Time.realtimeSinceStartup - cinematicIntroTweenOutTime < 1f)
	            {
					StartCoroutine(InitiateTransitionToMenu(1f));
	            }
	            else
	            {
	                StartCoroutine(InitiateTransitionToMenu(0f));
	            }
				
				transitioningToMainMenu = true;
			}
			else if(!cinematicIntroHidden)
			{
				// While downloads are still running after the cinematic ends, the background fades
				// out; the cinematicIntroHidden check means this is requested only once.
				TweenCinematicIntro(true);
			}
		}
    }
	
	IEnumerator InitiateTransitionToMenu(float delay)
	{
        yield return new WaitForSeconds(delay);
        
        LoadingSpinner.SetActive(true);
        StatusContainer.SetActive(false);
        
        MainMenuSceneModel model = new MainMenuSceneModel();
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.MainMenu, model, false);
	}
	
	/// <summary>
	/// The interstitial, the loading-background fade and the cinematic reveal only happen when the
	/// outgoing transition is the main-menu push started by Update.
	/// </summary>
	public override void OnBeginTransitionOut ()
    {
    	base.OnBeginTransitionOut ();
		
		if(transitioningToMainMenu)
		{
	        if (!NewsPopupHelper.IsNewsAvailable())
	        {
				CrossPromotionHelper.ShowPostCinematicInterstitial();
	        }
			
			LoadingBackground.GetComponent<TweenAlpha>().enabled = true;
			
			if(cinematicIntroHidden)
			{
				TweenCinematicIntro(false);
			}
		}
    }
	
	void TweenCinematicIntro(bool hide)
	{
		// Does nothing if the background is already in the requested state, so repeated calls do
		// not restart the fade.
		if(cinematicIntroHidden != hide)
		{
			CinematicBackground.SetActive(true);
			
			TweenAlpha tween = CinematicBackground.GetComponent<TweenAlpha>();
			
			tween.enabled = true;
			
			if(!hide)
			{
				tween.PlayReverse();
			}
			else
			{
				tween.PlayForward();
			}
			// Resets the tween to the start of the direction just chosen, so the fade runs fully
			// from that end.
			tween.ResetToBeginning();
			
			cinematicIntroHidden = hide;
		}
	}
	
	/// <summary>
	/// Turns the background off only after a hide finishes; after a reveal it stays active.
	/// </summary>
	public void OnCinematicIntroTweenComplete ()
	{
		if(cinematicIntroHidden)
		{
			CinematicBackground.SetActive(false);
		}
	}
	
	public void OnLoadingPanelTweenComplete ()
	{
		
	}
	
	IEnumerator PollPreloader()
    {
		while(!introStarted)
		{
			yield return null;
		}
		
        // Each stage sets its label and then blocks until that stage is preloaded, so the stages
        // are shown strictly in this order.
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.Started,			"Loading..."));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneCharacters,   "Transporting Characters"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneMelee,       "Transporting Melee Weapons"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneRanged,      "Transporting Ranged Weapons"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneTech,        "Transporting Tech"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneDefaultGear, "Transporting Gear"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneMission,    "Acquiring Objectives"));
		
		// Read by Update to decide between pushing the menu and fading the cinematic out.
		downloadsComplete = true;
    }

    /// <summary>
    /// Sets the label at once, then checks the preloader every frame until the given stage reports
    /// preloaded.
    /// </summary>
    IEnumerator WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus status, string stringToDisplay)
    {
        downloadLabel.text = stringToDisplay;

        while (!Singleton<TF2AssetBundlePreLoader>.Instance.IsAssetPreLoaded(status))
        {
            yield return null;
        }
    }
	
	/// <summary>
	/// Sets the only flag that lets Update move on from the cinematic; nothing else in this class
	/// sets it.
	/// </summary>
	public void IntroCinematicDone()
	{
		stateMachineDone = true;
	}
}
