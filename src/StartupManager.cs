/*
 * Runs the game's startup sequence as a coroutine. It sets the frame rate, creates the quality
 * manager and other singletons, records data paths, logs unhandled exceptions and initialises an
 * SDK from AppConfig. It then waits while lockStartupConnection is set, connects the session and
 * preloads owned assets. Actions can be queued to run after login or after the whole sequence, and
 * FullRestart repeats the connect and preload stages with the same queues. A debug loop can also
 * open test popups at random intervals.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class StartupManager : Singleton<StartupManager>
{
    public static string persistentDataPath;
    public static string streamingAssetsPath;
    private bool finished = false;
    private List<Action> callbacks = new List<Action>();

    private bool loginComplete = false;
    public bool lockStartupConnection = false;
    private List<Action> loginCompleteCallbacks = new List<Action>();

    private const bool USETESTPOPUPS = false;
    private bool isTesting = false;

    private int targetFrameRate = 60;

    /// <summary>
    /// Runs the action now if startup has finished; otherwise it queues the action until asset
    /// preloading ends. Queued actions run once, and the list is then cleared.
    /// </summary>
    public void Callback(Action action)
    {
        if (finished)
        {
            action();
        }
        else
        {
            callbacks.Add(action);
        }
    }

    /// <summary>
    /// Works the same way, but the point it waits for is the end of the session connection.
    /// </summary>
    public void LoginCompleteCallback(Action action)
    {
        if (loginComplete)
        {
            action();
        }
        else
        {
            loginCompleteCallbacks.Add(action);
        }
    }

    System.Collections.IEnumerator Start()
    {
        /////////////////////
        // Start of the Game
        Log.Info("TF2 startup. Enjoy your stay!");

		Log.Info("Version: {0} Date: {1} Hash: {2} Spec: {3}",
			AppConfig.clientVersion,
			AppConfig.buildDate,
			AppConfig.buildHash,
			AppConfig.specName
		);

        // Initial memory [position 1]
        SimpleEditorProfiler.MemSnapshot.GAME_START = SimpleEditorProfiler.MemoryProf.GetFootprint("GameStart");

        Application.targetFrameRate = targetFrameRate;

        // The quality manager is created before the other singletons, so its Start can restore the
        // saved level early.
        Singleton<QualitySettingsManager>.Instantiate();

        persistentDataPath = Application.persistentDataPath;
        streamingAssetsPath = Application.streamingAssetsPath;

        AppDomain.CurrentDomain.UnhandledException += delegate(System.Object sender, UnhandledExceptionEventArgs e) {
            Log.Error("Unhandled exception thrown from: {0}, Error: {1}", sender.GetType().Name, e.ExceptionObject.ToString());
        };

        Mobage.Mobage.initializeMobageWithStandardParameters(
            AppConfig.mobageEnvironment,
            AppConfig.appId,
            AppConfig.clientVersion,
            AppConfig.oauthKey,
            AppConfig.oauthKeySecret
        );

        //Load up singletones here!
        Singleton<WorkQueue>.Instantiate();
        Singleton<NetworkQueue>.Instantiate();
        Singleton<SyncGameData>.Instantiate();
        Singleton<AssetBundleDownloadError>.Instantiate();
        Singleton<LocalNotifier>.Instantiate();
        Singleton<FyberManager>.Instantiate(); //this is to pre init the fyber offerwall. No methods can be called until this is finsihed
        OtherLevelsHelper.Instantiate();

        // This is a public flag other code can set to hold startup here. It is checked once per
        // frame.
        while (lockStartupConnection)
        {
            yield return null;
        }

        yield return StartCoroutine(Singleton<SessionManager>.Instance.Connect());

        // The flag is set before invoking the callbacks, so a callback that registers another
        // action runs it at once. Otherwise it would add to the list during ForEach, which throws.
        loginComplete = true;
        loginCompleteCallbacks.ForEach(a => a.Invoke());
        loginCompleteCallbacks.Clear();

        yield return StartCoroutine(Singleton<TF2AssetBundlePreLoader>.Instance.PreloadOwnedAssets());

        finished = true;
        callbacks.ForEach(a => a.Invoke());
        callbacks.Clear();

        BasicProfiler basicProfiler = Singleton<BasicProfiler>.Instance;
        basicProfiler.SetAllParams(AppConfig.enableFPS);
    }

    /// Should be invoked by AppConfig on a setting change
    public void FullRestart()
    {
        StartCoroutine(FullRestartInternal());
    }

    System.Collections.IEnumerator FullRestartInternal()
    {
        ///////////////////////////////
        //Prestart singletons required for startup
        finished = false;
        loginComplete = false;
        Singleton<SessionManager>.Instance.Reset();
        Singleton<UserProfileManager>.Instance.Reset();
        Singleton<MobagePurchaseManager>.Instance.Reset();
        ///////////////////////////////

        yield return StartCoroutine(Singleton<SessionManager>.Instance.Connect());
        loginComplete = true;
        loginCompleteCallbacks.ForEach(a => a.Invoke());
        loginCompleteCallbacks.Clear();

        yield return StartCoroutine(Singleton<TF2AssetBundlePreLoader>.Instance.PreloadOwnedAssets());

        finished = true;
        callbacks.ForEach(a => a.Invoke());
        callbacks.Clear();
    }

    System.Collections.IEnumerator ConnectToServer()
    {
        yield return StartCoroutine(Singleton<SessionManager>.Instance.Connect());
    }

    /// <summary>
    /// Only reconnects the session: no flags are reset and no callbacks run.
    /// </summary>
    public void Restart()
    {
        StartCoroutine(ConnectToServer());
    }

    public void StartTestPopups(float minTime, float maxTime)
    {
        isTesting = true;
        StartCoroutine(TestPopupsCoroutine(minTime, maxTime));
    }
    /// <summary>
    /// Only clears the flag, so the loop ends after its current wait and the open popup is
    /// dismissed.
    /// </summary>
    public void StopTestPopups()
    {
        isTesting = false;
    }

    System.Collections.IEnumerator TestPopupsCoroutine(float minTime, float maxTime)
    {
        while (isTesting)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(minTime, maxTime));

            // The lambda clears this captured local when the popup is cancelled, which ends the
            // wait loop below.
            bool testPopupSpawned = true;
            SpawnRandomPopup(() => { testPopupSpawned = false; });
            while (testPopupSpawned)
            {
                yield return 0;
            }
        }
    }

    void SpawnRandomPopup(System.Action cancelCallback)
    {
        int numRandomPopups = 1;
        // The integer Range excludes its maximum, so with one popup type the index is always 0.
        int randIndex = UnityEngine.Random.Range(0, numRandomPopups);
        switch (randIndex)
        {
            case 0:
                {
                    // Both buttons use this action, so dismissing the popup either way lets the
                    // test loop continue.
                    System.Action cancel = () =>
                    {
                        if (cancelCallback != null) cancelCallback();
                    };

                    StandardPopupDataModel standardPopupDataModel = StandardPopupDataModel.Full(
                                                                                                "test", "this is a test"
                                                                                                , "Cancel", cancel
                                                                                                , "Cancel", cancel
                                                                                                , StandardPopupDataModel.StandarPopupType.Normal);
                    PopupManager.Show(standardPopupDataModel);
                }
                break;
        }
    }
}
