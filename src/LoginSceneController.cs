using System.Collections.Generic;

/// <summary>
/// The Login scene, pushed by SessionManager when no Mobage session could be made: asks Mobage to
/// log in and hands the answer to SessionManager, whose startup waits for it.
/// </summary>
public class LoginSceneController : SceneControllerBase
{
	private void Start()
	{
		Mobage.SocialService.executeLoginWithParams(new List<string>(), new List<string>(), (status, error) => {
			if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusCompleted)
			{
				Singleton<SessionManager>.Instance.MobageLoginSucceeded = true;
			}
			else
			{
				Singleton<SessionManager>.Instance.MobageLoginFailed = true;
			}
		});
	}
}
