using UnityEngine;

/// <summary>
/// Root of the in-mission scripts (their nodes find it among their parents). It moves the player
/// on their behalf, owns the run's statistics and plays the end-of-run outro.
/// </summary>
public class MiniGameManager : MonoBehaviour
{
	public PlayerStatTracker playerStats;

	void Awake()
	{
		Singleton<MissionManager>.Instance.minigameMgr = this;
	}

	public void MakePlayerRun()
	{
		PlayerController.instance.MakePlayerRun();
	}

	public void MakePlayerStop()
	{
		PlayerController.instance.MakePlayerStop();
	}

	public PlayerStatTracker GetPlayerStats()
	{
		return playerStats;
	}

	/// <summary>
	/// Stops counting, brings the player to a halt in its end state and turns the camera on it.
	/// </summary>
	public void StartMiniGameOutro()
	{
		playerStats.tracking = false;
		PlayerController player = PlayerController.instance;
		player.StopShooting();
		player.MakePlayerStop();
		player.GetComponent<PlayerStateMachine>().AttemptSetState(PlayerActionState.MissionEnd);
		player.uiController.Hide();
		CameraManager.instance.SetCameraMode(playerStats.playerDied ? CameraMode.DyingFollow : CameraMode.VictoryFollow);
	}
}
