/*
 * Runs one mission's lifecycle. InitMission asks the server to start the mission, stores the
 * returned enemy waves and derives the mission length from them. MissionReady arms the timer, and
 * StartMission starts it ticking in Update. When time runs out or objectives are met, EndMission
 * pushes the results scene. That scene later calls SendFinishMissionRequest, which reports to the
 * server and hands the response to the MissionReady callback.
 */
using UnityEngine;
using System.Collections;
using ThriftProtocol;
using ThriftProtocol.Mission;
using System.Collections.Generic;
using ThriftDataModel;

public class MissionManager : Singleton<MissionManager>
{	
	public int missionId;
	public bool inProgress;
	public static bool JustCompletedMission = false;	//true if player beats a mission
	public Mission missionDef;
	public MiniGameManager minigameMgr;
	public float totalMissionTime;

	private bool enemyWavesLoading = false;
	private bool enemyWavesLoaded = false;
	private List<ThriftProtocol.Mission.EnemyWave> enemyWaves;

	[HideInInspector]
	public bool errorOnLoad;
	[HideInInspector]
	public bool debugNoNetwork;
	
	private System.Action<MissionFinishResponse> onMissionComplete;

	[HideInInspector]
	public bool startMissionResponded;

	private MissionTimer timer;

	private string _lastStageInstanceId;

    private int objectiveNum;

	private bool isBossMission;

	public string lastStageInstanceId { get { return _lastStageInstanceId; } }

	public bool IsBossMission { get { return isBossMission; } set { isBossMission = value; } }
	public MissionTimer Timer { get { return timer; } set { }}

	public void Awake()
	{
		timer = new MissionTimer();
	}

	public bool EnemyWavesReady()
	{
		return enemyWavesLoaded;
	}

	public void InitMission (int missionId_)
	{
		if (debugNoNetwork)
		{
			enemyWavesLoading = false;
			enemyWavesLoaded = true;
			errorOnLoad = false;
		}

		this.enemyWavesLoading = true;
		this.enemyWavesLoaded = false;
		this.errorOnLoad = false;
		this.startMissionResponded = false;

		Singleton<StartupManager>.Instance.Callback(
        () => 
        {
            this.missionId = missionId_;
            Debug.Log("MissionManager.InitMission() - loading missionID:" + this.missionId);

			// This is computed before the server call, so it reflects whether progress for this
			// mission existed before this start.
			bool firstAttempt = !Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress.ContainsKey(missionId_);

			// Start mission on server
			MissionStartRequest request = new MissionStartRequest();
			request.MissionId = this.missionId;
			request.CharacterId = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.InstanceId;
			// The response lambda runs later, so the flags set above stay in their loading state
			// until it fires.
			SessionManager.Instance.StartMission(request, (ThriftProtocol.Error err, MissionStartResponse response) =>
			{
				startMissionResponded = true;
				if (err == null)
				{
					Debug.Log("MissionManager.InitMission() - server returned data for missionID:"+this.missionId + " enemyWaves:" + response.EnemyWaves);

                    if (firstAttempt)
                    {
                        objectiveNum = 1;
                    }
                    else
                    {
                        MissionState previousData = Singleton<UserProfileManager>.Instance.UserProfile.MissionProgress[missionId_];
                        // Wraps into 0..3. For example, 1 star gives objective 2, and 3 stars give
                        // objective 0.
                        objectiveNum = (previousData.Stars + 1) % 4;
                    }

					_lastStageInstanceId = Singleton<TF2Analytics>.Instance.StageStart(missionId_, objectiveNum, firstAttempt);

                    this.enemyWavesLoading = false;
                    this.enemyWavesLoaded = true;
                    this.enemyWaves = response.EnemyWaves;
                    // Reads missionDef, which the enclosing callback assigns only after issuing
                    // this request.
                    CalculateMissionTime();
                }
                else
                {
                    Debug.LogError(err.ErrorString);
                    this.errorOnLoad = true;

                    // kill anyone trying to wait for the enemy waves to load
                    StopAllCoroutines();
                }
			} );

            try
            {
                Debug.Log("MissionManager.InitMission: looking for mission " + missionId_);
                // An ID missing from the dictionary throws, so the catch logs it and leaves
                // missionDef at its previous value.
                this.missionDef = Singleton<DataModelManager>.Instance.DataModel.Missions[missionId_];
            }
            catch (System.Exception)
            {
                Log.Error("MissionManager.InitMission: Cannot find mission in DataModel.Missions: " + missionId_);
            }
        });
	}

	public void Retry ()
	{
		InitMission(missionId);
	}

	private void Update()
	{
		timer.Tick();
	}

	public void MissionReady (System.Action<MissionFinishResponse> onMissionComplete)
	{
		this.inProgress = true;
		this.timer.Reset();
		this.onMissionComplete = onMissionComplete;
	}

	public void StartMission()
	{
		Timer.Started = true;
	}

	/// <summary>
	/// Answers immediately when waves are loaded. While a load is pending, it defers to a
	/// coroutine. Otherwise it answers with an empty list, so cb is called in every branch except a
	/// server error during loading.
	/// </summary>
	public void GetEnemyWaves(System.Action<List<ThriftProtocol.Mission.EnemyWave>> cb)
	{
		Debug.Log("MissionManager.GetEnemyWaves() called");
		if (enemyWavesLoaded)
		{
			Debug.Log("MissionManager.GetEnemyWaves() - loaded - returning enemy waves");
			cb(enemyWaves);
		}
		else if (enemyWavesLoading)
		{
			Debug.Log("MissionManager.GetEnemyWaves() - still loading...");
			StartCoroutine(WaitForEnemyWavesToLoad(cb));
		}
		else
		{
			Log.Error("MissionManager.GetEnemyWaves() - ERROR - not loaded and not loading");
			cb(new List<ThriftProtocol.Mission.EnemyWave>());
		}
	}

	/// <summary>
	/// Polls once per frame. On a server error, the StopAllCoroutines call in the InitMission
	/// callback ends this coroutine before it reaches cb.
	/// </summary>
	IEnumerator WaitForEnemyWavesToLoad(System.Action<List<ThriftProtocol.Mission.EnemyWave>> cb)
	{
		while (enemyWavesLoading && !enemyWavesLoaded && !errorOnLoad)
		{
			Debug.Log("MissionManager.WaitForEnemyWavesToLoad() - still loading...");
			yield return null;
		}
		Debug.Log("MissionManager.WaitForEnemyWavesToLoad() - loaded - returning");
		cb(enemyWaves);
	}

	/// <summary>
	/// MissionTimer.Tick calls this every frame once its time is at or below zero. Each of those
	/// frames spawns another boss group, or retries ending the mission until no collectibles
	/// remain.
	/// </summary>
	public void TimeUp()
	{
		if (isBossMission)
		{
			if(EnemySpawner.instance != null)
			{
				// If the boss is not dead, spawn the next enemy force.
				EnemySpawner.instance.SpawnNextEnemyGroupNow();
			}
		}
		// Only end the mission once no collectibles are left.
		else if(CollectibleGenerator.instance.NumLiveInstances() == 0)
		{
			EndMission();
		}
	}

	/// <summary>
	/// This opens the buffer countdown only when no collectibles are left.
	/// MissionTimer.StartBufferTime ignores repeat calls.
	/// </summary>
	public void OutOfEnemies()
	{
		if (CollectibleGenerator.instance.NumLiveInstances() == 0)
		{
			timer.StartBufferTime();
		}
	}

	public void ObjectiveMet()
	{
		timer.StartBufferTime();
	}

	public void EndMission ()
	{
		// The inProgress guard makes repeated calls from TimeUp a no-op after the first.
		if (inProgress)
		{
			Singleton<EventObserver>.Instance.MissionEnded();

			this.enemyWavesLoaded = false;
			this.inProgress = false;
			this.timer.Started = false;

			minigameMgr.StartMiniGameOutro();

			Debug.Log("MissionManager.EndMission() - ending missionID:" + missionId);

			PlayerStatTracker playerStats = minigameMgr.GetPlayerStats();
			MissionFinishRequest request = new MissionFinishRequest(missionId);
			request.PlayerStats = playerStats.GetMissionStats();

            // Present final screen so they can see updated stats to the user sooner
            MissionResultsTransitionSceneModel model = new MissionResultsTransitionSceneModel();
            // The results scene receives this method and the request, so the finish request is
            // sent from there rather than here.
            model.SendFinishMissionRequest = SendFinishMissionRequest;
            model.levelScore = playerStats.levelScore;
            model.mfr = request;
		    SceneTransitionManager.PushToScene(SceneRegistry.Scene.MissionResultsTransition, model, false);

			// Release the lock on background downloads
			TF2AssetBundlePreLoader.Instance.lockBackgroundDownloadsLazy = false;
		}
	}

	/// <summary>
	/// This clears state without contacting the server or changing scenes.
	/// </summary>
	public void QuitMission ()
	{
		this.inProgress = false;
		this.enemyWavesLoaded = false;
		this.timer.Started = false;
		this.missionId = -1;
	}

	void SendFinishMissionRequest (int levelScore, MissionFinishRequest mfr)
	{
		// This is the server data with end of mission stats
		SessionManager.Instance.FinishMission(mfr, (ThriftProtocol.Error err, MissionFinishResponse response) =>
		{
			// This flag is never set to true here, so analytics always receives false.
			bool firstWin = false;

			if (err == null)
			{
				Debug.Log("MissionManager.SendFinishMissionRequest() - server received finish mission request for missionID:"+ this.missionId+ " response data:" + response.ToString());

				Singleton<TF2Analytics>.Instance.StageEnd(mfr.MissionId, objectiveNum, _lastStageInstanceId, levelScore, firstWin, false, mfr.PlayerStats, response);

				if (response.MissionSuccess)
				{
					// Need to get rid of all level scenes to prevent restart on crash
					// We don't want to do this after a failure because we save crash state on failure
					PlayerPrefs.SetInt(Constants.PlayerPrefKeys.MissionComplete, missionId);
				}

				// Want to purge all level state so that we don't resume after a crash
				PlayerPrefs.SetInt(Constants.PlayerPrefKeys.MissionEnd, missionId);

				//If player won, set JustCompletedMission to true
				if (response.MissionSuccess)
				{
					JustCompletedMission = true;
				}

				// Proceed to show rewards while we wait for animation
				onMissionComplete(response);
			}
			else
			{
				Singleton<TF2Analytics>.Instance.StageEnd(mfr.MissionId, objectiveNum, _lastStageInstanceId, levelScore, firstWin, true, mfr.PlayerStats, null);

				Debug.LogError(err.ErrorString);

				// An Unknown error code is logged but shows no popup, so the player is not routed
				// back to mission select.
				if (err.ErrorCode != ErrorCode.Unknown)
				{
					StandardPopupDataModel popupModel = StandardPopupDataModel.One("Error", "Server failed to end mission.", "OK", NetworkErrorTransition, StandardPopupDataModel.StandarPopupType.Normal);
	            	PopupManager.Show(popupModel);
				}
			}
		} );
	}

	public void NetworkErrorTransition()
	{
		SceneTransitionManager.PopToScene(SceneRegistry.Scene.MissionSelect);
	}
	
	/// <summary>
	/// Mission time is the sum of every wave's SpawnTime, or the spawner's debug time when debug
	/// spawn data is set. Non-survival missions get 10 more seconds. For example, waves of 20 and
	/// 30 give 60.
	/// </summary>
	private void CalculateMissionTime()
	{
		float time = 0.0f;
		
		if (EnemySpawner.instance != null && EnemySpawner.instance.debugEnemySpawnData != null)
		{
			// Use the debug time
			time = EnemySpawner.instance.GetDebugMissionTime();
		}
		else
		{
			for (int i = 0; i < enemyWaves.Count; ++i)
			{
				ThriftProtocol.Mission.EnemyWave wave = enemyWaves[i] as ThriftProtocol.Mission.EnemyWave;
				time += (float)wave.SpawnTime;
			}
		}

        // add a little buffer time to the clear time for slow collectibles
        if (!missionDef.IsSurvival)
            time += 10;

		totalMissionTime = time;
        timer.TotalMissionTime = totalMissionTime;
        // This fixes the buffer countdown used by StartBufferTime at 10 seconds.
        timer.BufferTime = 10;
	    Debug.Log("MissionManager: Mission time=" + totalMissionTime);
	}
}
