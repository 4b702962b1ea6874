/*
 * When the app resumes, requests a fresh user profile through the session manager, provided a
 * profile is already loaded and no PlayerController instance exists. It logs whether the refresh
 * succeeded.
 */
using UnityEngine;

public class SyncGameData : Singleton<SyncGameData> 
{
    public void OnApplicationPause (bool pauseStatus)
    {
        // Unity passes false on resume and true on pause, so only resuming triggers the refresh.
        if (!pauseStatus &&
            Singleton<UserProfileManager>.Instance.UserProfile != null &&
            PlayerController.instance == null)
        {
            ThriftProtocol.GetRequest refreshRequest = new ThriftProtocol.GetRequest();
            Singleton<SessionManager>.Instance.RefreshUserProfile(refreshRequest, (ThriftProtocol.Error error, ThriftProtocol.UserProfileResponse response) =>
            {
                if (error != null)
                {
                    Debug.Log("Error while refreshing user profile: " + error);
                }
                else
                {
                    Debug.Log("Game UnPaused: User Profile Refreshed");
                }
            });
        }
    }
}
