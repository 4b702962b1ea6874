/// <summary>
/// Feeds the OtherLevels engagement SDK: the player's Mobage id at login and profile values as tags.
/// </summary>
public static class OtherLevelsHelper
{
	static bool started;

	public static void Instantiate()
	{
		if (!started) {
			started = true;
			OtherLevelsSDK.RegisterEvent("AppOpen", AppConfig.clientVersion);
		}
	}

	public static void SetTrackingID(Mobage.User user)
	{
		Log.Info("OtherLevels: tracking Mobage user {0} ({1})", user.uid, user.nickname);
		OtherLevelsSDK.SetTagValue(string.Empty, "MobageId", user.uid, "string");
	}

	public static void userProfileUpdatedHandler(ThriftProtocol.UserProfile userProfile)
	{
		if (userProfile == null) {
			return;
		}
		OtherLevelsSDK.SetTagValue(string.Empty, "Stars", userProfile.TotalStarsEarned().ToString(), "numeric");
		OtherLevelsSDK.SetTagValue(string.Empty, "Characters", userProfile.CharacterCount.ToString(), "numeric");
	}
}
