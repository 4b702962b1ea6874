/*
 * Chooses the quality level. Start restores the level name saved in PlayerPrefs, or picks the
 * middle level when none is saved. While auto-adjust is on, Update keeps an average FPS for the
 * current level and steps quality down when it is low or up when it is high. The debug value
 * forceSetting can instead pin a level or cycle through all of them. Turning auto-adjust off saves
 * the current level's name.
 */
using UnityEngine;


public class QualitySettingsManager : Singleton<QualitySettingsManager>
{
    // UserPrefs Stuff
    private const string userPrefsKey = "QualitySetting";

    /// <summary>
    /// A decrease needs more than 1 s at the current level with average FPS under 20. An increase
    /// needs more than 10 s with average FPS over 45.
    /// </summary>
    private const float lowFPSThreshold = 20.0f;
    private const float minTimeBeforeDecrease = 1.0f; // subtle pause

    private const float highFPSThreshold = 45.0f;
    private const float minTimeBeforeIncrease = 10.0f; // more serious pause

    /// <summary>
    /// These counters describe the current averaging window. They are reset whenever the level
    /// changes or the window passes 10 s.
    /// </summary>
    private float normalizedFPS = 0.0f;
    private float timeAtCurrentSetting = 0.0f;
    private int framesAtCurrentSetting = 0;
    private bool autoAdjustOn = false;

    // For debugging ////////////////////////////////
    private int _forceSetting;
    /// <summary>
    /// Values below the number of levels force that level, the number of levels itself means auto,
    /// and one more than that means ping-pong. Any larger value falls through to normal auto
    /// behaviour.
    /// </summary>
    public int forceSetting {
        get { return _forceSetting; }
        set { _forceSetting = value; }
    }
    private bool forceGoingUp = true;
    // For debugging ////////////////////////////////


	// forceSetting
	// > names.Length == take over and manage it yourself
	// = names.Length == Auto adjust setting based on FPS
	// < names.Length == Force it to that setting
	private bool IsForceOn() { return _forceSetting < GetCurrentSettingNames().Length; }	
	private bool IsForceOff() { return _forceSetting == GetCurrentSettingNames().Length; }
    private bool IsForcePingPong() { return _forceSetting == GetCurrentSettingNames().Length + 1; }

    public int GetCurrentLevel()
    {
        return QualitySettings.GetQualityLevel();
    }

    public string[] GetCurrentSettingNames()
    {
        return QualitySettings.names;
    }

    void Start()
    {
        // Start always begins in auto mode.
        _forceSetting = GetCurrentSettingNames().Length;

        // User prefs stuff
        string settingsSelected = GetValueFromPlayerPrefs(userPrefsKey);

        if (settingsSelected != null)
        {
            string[] qualitySettingsNames = QualitySettings.names;
            // The level is matched by name, so a saved name that no longer exists leaves the level
            // unchanged.
            for (int i = 0; i < qualitySettingsNames.Length; i++)
            {
                if (string.Equals(qualitySettingsNames[i], settingsSelected))
                {
                    Log.Debug("QualitySettingsManager: loading saved quality setting:" + qualitySettingsNames[i]);
                    QualitySettings.SetQualityLevel(i, true);
                    break;
                }
            }
        }
        else
        {
            // Example: 6 levels give index 3, and 5 levels give index 2.
            QualitySettings.SetQualityLevel(QualitySettings.names.Length / 2);
        }
    }

    void Update()
    {
        if (!autoAdjustOn)
        {
            return;
        }

		if (IsForceOn())
		{
			// In forced mode the level is reapplied every frame, before the pause check, and the
			// FPS counters stay untouched.
			QualitySettings.SetQualityLevel(_forceSetting, false);
			return;
		}		

        // While the game is paused, no samples are taken, which keeps paused frames out of the
        // average.
        if(Time.timeScale <= 0.0f)
        {
            return;
        }

        float deltaTime = Singleton<TimeScaler>.Instance.UnscaledDeltaTime();

        // Smooth fps over time.
        float oldFPSWeight = framesAtCurrentSetting / (framesAtCurrentSetting + 1.0f);
        float newFPSWeight = 1.0f - oldFPSWeight;
        float currentFPS = 1.0f / deltaTime;
        normalizedFPS = (normalizedFPS * oldFPSWeight) + (currentFPS * newFPSWeight);

        bool changingSetting = false;

        framesAtCurrentSetting++;
        timeAtCurrentSetting += deltaTime;

        if (IsForcePingPong())
        {
            // Ping-pong steps one level every 5 s. The direction flips on reaching the top or
            // bottom level.
            if (timeAtCurrentSetting > 5.0f)
            {
                changingSetting = true;
                if (forceGoingUp)
                {
                    Log.Debug("QualitySettingsManager: Forcing Up - FPS:" + normalizedFPS + " current Quality Setting:" + QualitySettings.names[QualitySettings.GetQualityLevel()]);
                    QualitySettings.IncreaseLevel(false);
                }
                else
                {
                    Log.Debug("QualitySettingsManager: Forcing Down - FPS:" + normalizedFPS + " current Quality Setting:" + QualitySettings.names[QualitySettings.GetQualityLevel()]);
                    QualitySettings.DecreaseLevel(false);
                }
                    
                if (QualitySettings.GetQualityLevel() == GetCurrentSettingNames().Length - 1)
                {
                    forceGoingUp = false;
                }
                else if(QualitySettings.GetQualityLevel() == 0)
                {
                    forceGoingUp = true;
                }
            }
        }
        else
        {
            if (timeAtCurrentSetting > minTimeBeforeDecrease && normalizedFPS < lowFPSThreshold)
            {
                Log.Debug("QualitySettingsManager: frame rate low - FPS:" + normalizedFPS + " current Quality Setting:" + QualitySettings.names[QualitySettings.GetQualityLevel()]);
                QualitySettings.DecreaseLevel(false);
                changingSetting = true;
            }

            // An increase is skipped in any frame that already decreased.
            if (!changingSetting && timeAtCurrentSetting > minTimeBeforeIncrease && normalizedFPS > highFPSThreshold)
            {
                Log.Debug("QualitySettingsManager: frame rate high - FPS:" + normalizedFPS + " current Quality Setting:" + QualitySettings.names[QualitySettings.GetQualityLevel()]);
                // The increase applies expensive changes but the decrease does not.
                QualitySettings.IncreaseLevel(true);
                changingSetting = true;
            }
        }

        // Since 10 is greater than 1, this is simply "more than 10 s". A window therefore never
        // grows much past 10 s, so an increase is judged on roughly the last 10 s only.
        bool dumpFrames = ((timeAtCurrentSetting > minTimeBeforeDecrease) && timeAtCurrentSetting > minTimeBeforeIncrease);
        if (changingSetting || dumpFrames)
        {
            Log.Debug("QualitySettingsManager: current Quality Setting:" + QualitySettings.names[QualitySettings.GetQualityLevel()] + " num Frames At Previous Setting:" + framesAtCurrentSetting + " time At Previous Setting:" + timeAtCurrentSetting + " FPS:" + normalizedFPS);
            framesAtCurrentSetting = 0;
            timeAtCurrentSetting = 0.0f;
        }
    }

    public void setAutoAdjust(bool autoAdjustOn)
    {
        this.autoAdjustOn = autoAdjustOn;

		// While a level is forced, nothing is saved.
		if (IsForceOn()) return;	
		
        if(!autoAdjustOn)
        {
            string settingToSave = QualitySettings.names[QualitySettings.GetQualityLevel()];
            Log.Debug("QualitySettingsManager: saving saved quality setting:" + settingToSave);
	        SetValueAtPlayerPrefs(userPrefsKey, QualitySettings.names[QualitySettings.GetQualityLevel()]);
        }		
    }

    private string GetValueFromPlayerPrefs(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            return UnityEngine.PlayerPrefs.GetString(key);
        }

        return null;
    }

    private void SetValueAtPlayerPrefs(string key, string value)
    {
        UnityEngine.PlayerPrefs.SetString(key, value);
    }
}
