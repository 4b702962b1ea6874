/*
 * Runs the settings screen. It binds the music and sound sliders to the volume controller and
 * keeps the push-notification choice in PlayerPrefs, also sending it to the remote notification
 * service. Once the startup manager's callback fires, it takes the privacy, service and support
 * links from the player relations. While the platform UI is visible, audio is muted temporarily,
 * and it is resumed when that UI hides or the screen is disabled. Logging out clears all
 * PlayerPrefs and restarts from the opening cinematic.
 */
using System;
using System.Collections.Generic;
using Mobage;
using ThriftDataModel;
using UnityEngine;

using ThriftProtocol;

public class SettingsSceneController : SceneControllerBase
{
    public UISlider MusicSlider;
    public UISlider SoundSlider;
    public UIToggle NotificationCheckbox;
    private List<PlayerRelation> playerRelations = null;


    /// <summary>
    /// These defaults are opened until SyncData replaces them with the links from the data model.
    /// </summary>
    private String policyUrl = "http://app.mobage.com/privacy";
    private String serviceUrl = "http://app.mobage.com/privacy";
    private String supportUrl = "http://app.mobage.com/privacy";

    private bool didMuteAudioTemporarily = false;

    private bool notificationEnabled = true;
    
    private bool startState = true;

    public override void Awake()
    {
        base.Awake();
        Singleton<StartupManager>.Instance.Callback(() =>
        {
            SessionReadyCallback();
        });
    }

    protected void SessionReadyCallback()
    {
        playerRelations = Singleton<DataModelManager>.Instance.DataModel.PlayerRelations;

        if (playerRelations == null)
        {
            Debug.LogWarning("Settings Scene: Data model loading fail.");
            return;
        }

        SyncData();
    }

    private void SyncData()
    {
        // Each link is looked up by its exact name; all three entries must be present in
        // playerRelations.
        policyUrl = playerRelations.Find(x => x.Name == "policy").LinkUrl;
        serviceUrl = playerRelations.Find(x => x.Name == "service").LinkUrl;
        supportUrl = playerRelations.Find(x => x.Name == "support").LinkUrl;
    }

    void Start()
    {
        MusicSlider.value = Singleton<VolumeController>.Instance.GetVolume(VolumeController.VolumeType.Music);
        SoundSlider.value = Singleton<VolumeController>.Instance.GetVolume(VolumeController.VolumeType.Sfx);

        SocialService.showCommunityButton(Gravity.BottomLeft, "basic");

        // The setting is stored as an int, and any non-zero value reads as true; without a saved
        // key the default stays true.
        if (PlayerPrefs.HasKey(Constants.PlayerPrefKeys.PushNotification))
        {
            notificationEnabled = System.Convert.ToBoolean(PlayerPrefs.GetInt(Constants.PlayerPrefKeys.PushNotification));
        }
        NotificationCheckbox.value = notificationEnabled;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the handler is attached only while the screen
        // is enabled.
        Mobage.Mobage.MobageUIVisible += MobageUIVisibleHandler;
    }

    void OnDisable()
    {
        Mobage.Mobage.MobageUIVisible -= MobageUIVisibleHandler;

        Mobage.SocialService.hideCommunityButton();
        // If the platform UI left audio muted, it is resumed here so the mute does not outlast
        // this screen.
        if (didMuteAudioTemporarily)
        {
            Singleton<VolumeController>.Instance.ResumeAllTemorary();
        }
    }

    private void MobageUIVisibleHandler(Mobage.Mobage.MobageUIVisibleNotification notification)
    {
        // Records whether the temporary mute is currently in effect, for OnDisable to check.
        didMuteAudioTemporarily = notification.visible;

        if (notification.visible)
        {
            Singleton<VolumeController>.Instance.MuteAllTemporary();
        }
        else
        {
            Singleton<VolumeController>.Instance.ResumeAllTemorary();
        }
    }

    public void OnMusicVolChange()
    {
        Singleton<VolumeController>.Instance.SetVolume(VolumeController.VolumeType.Music, MusicSlider.value);
    }

    public void OnSoundVolChange()
    {
        Singleton<VolumeController>.Instance.SetVolume(VolumeController.VolumeType.Sfx, SoundSlider.value);
    }

    public void OnNotificationToggle()
    {
        // The first call after the screen loads only clears startState; later calls save the
        // choice and send it.
        if (startState)
        {
            startState = false;
            return;
        }
        
        notificationEnabled = NotificationCheckbox.value;

        // Gives 1 or 0, which matches how Start reads the value back.
        int i = Convert.ToInt32(notificationEnabled);
        PlayerPrefs.SetInt(Constants.PlayerPrefKeys.PushNotification, i);

        // The loading popup id is hidden in the callback whether the request succeeds or fails.
        int id = LoadingPopupManager.Show();
        RemoteNotification.setRemoteNotificationsEnabled(notificationEnabled, (SimpleAPIStatus status, Mobage.Error error) => {
            if (status == SimpleAPIStatus.SimpleAPIStatusError)
                {
                    StandardPopupDataModel model = StandardPopupDataModel.Ok("Error", error.localizedDescription, StandardPopupDataModel.StandarPopupType.Normal);
                    PopupManager.Show(model);
                }

            LoadingPopupManager.Hide(id);
        });
    }

    public void OnResetTutorial()
    {
        Singleton<ItemVisitedTracker>.Instance.ResetTutorial();
        StandardPopupDataModel data = StandardPopupDataModel.Ok("Item Tutorial", "Item tutorial reset successful!", StandardPopupDataModel.StandarPopupType.Normal);
        PopupManager.Show(data);
    }

    public void OnLogout()
    {
        // The flag is cleared before the asynchronous logout and set back to true if the logout
        // fails.
        Singleton<MobagePurchaseManager>.Instance.MobageLoggedIn = false;
        SocialService.executeLogout((SimpleAPIStatus status, Mobage.Error error) =>
        {
            if (status == SimpleAPIStatus.SimpleAPIStatusSuccess && error == null)
            {
                Debug.Log("Mobage Logout succeeded");

                if (FB.IsLoggedIn)
                {
                    FB.Logout();
                }

                // On success, every PlayerPrefs key is wiped, not only the notification one,
                // before popping to the opening cinematic and running a full restart.
                PopupManager.HideAllPopups();
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();
                SceneTransitionManager.PopToScene(SceneRegistry.Scene.OpeningCinematic);

                Singleton<StartupManager>.Instance.FullRestart();
            }
            else
            {
                Debug.LogError("Logout failed: " + error.description);
                StandardPopupDataModel data = StandardPopupDataModel.Ok("Error", error.localizedDescription, StandardPopupDataModel.StandarPopupType.Normal);
                PopupManager.Show(data);
                Singleton<MobagePurchaseManager>.Instance.MobageLoggedIn = true;
            }
        });
    }

    /// <summary>
    /// Opens whichever privacy link is current: the default, or the one SyncData loaded.
    /// </summary>
    public void OnPrivacy()
    {
        Application.OpenURL(policyUrl);
    }

    public void OnService()
    {
        Application.OpenURL(serviceUrl);
    }

    public void OnSupport()
    {
        Application.OpenURL(supportUrl);
    }
}
