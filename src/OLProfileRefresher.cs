using System.Collections;
using UnityEngine;

/// <summary>
/// An OtherLevels interstitial may grant currency outside the game, so the profile is fetched again
/// shortly after one is shown.
/// </summary>
public class OLProfileRefresher : Singleton<OLProfileRefresher>
{
	public void InterstitialShown()
	{
		StartCoroutine(RefreshAfterDelay());
	}

	IEnumerator RefreshAfterDelay()
	{
		yield return new WaitForSeconds(1.5f);
		if (Singleton<UserProfileManager>.Instance.UserProfile == null) {
			yield break;
		}
		Singleton<SessionManager>.Instance.RefreshUserProfile(new ThriftProtocol.GetRequest(), (ThriftProtocol.Error err, ThriftProtocol.UserProfileResponse response) => {
			if (err != null) {
				Log.Warning("OLProfileRefresher: refresh failed: " + err.ErrorString);
			}
		});
	}
}
