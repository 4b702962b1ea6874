using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the player's profile as the game server last sent it. Callers read and change it in place;
/// GameRequestQueue hands every profile a reply carries to UpdateUserProfile, which raises Updated.
/// </summary>
public class UserProfileManager : Singleton<UserProfileManager>
{
	public delegate void UpdatedCallback(ThriftProtocol.UserProfile newUserProfile);

	public event UpdatedCallback Updated;

	public ThriftProtocol.UserProfile UserProfile { get; private set; }

	/// <summary>
	/// Called before each connect attempt: the profile of an earlier session is dropped, so readers
	/// see null until the authorization reply brings the new one.
	/// </summary>
	public void Init()
	{
		UserProfile = null;
	}

	/// <summary>
	/// Forgets the profile on logout. Subscribers stay; scene objects remove themselves.
	/// </summary>
	public void Reset()
	{
		UserProfile = null;
	}

	public void UpdateUserProfile(ThriftProtocol.UserProfile userProfile)
	{
		UserProfile = userProfile;
		if (Updated != null) {
			Updated(userProfile);
		}
	}

	public IEnumerator WaitForUserProfile()
	{
		while (UserProfile == null) {
			yield return null;
		}
	}
}
