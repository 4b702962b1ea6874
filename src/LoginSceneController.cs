using System.Collections.Generic;

/// <summary>
/// The Login scene, pushed by SessionManager when no Mobage session could be made: asks Mobage to
/// log in and hands the answer to SessionManager, whose startup waits for it. A successful sign-in
/// goes back as the back button does; a failed one leaves the scene to Connect's retry.
/// </summary>
public class LoginSceneController : SceneControllerBase
{
	private void Start()
	{
		Mobage.SocialService.executeLoginWithParams(new List<string>(), new List<string>(), (status, error) => {
			if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusCompleted)
			{
				Singleton<SessionManager>.Instance.MobageLoginSucceeded = true;
				SceneTransitionManagerHelper.PopScene();
			}
			else
			{
				Singleton<SessionManager>.Instance.MobageLoginFailed = true;
			}
		});
	}
}
