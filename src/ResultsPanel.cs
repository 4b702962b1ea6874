using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ThriftProtocol.Mission;
using ThriftProtocol;
using ThriftDataModel;

//! Interface for panels within the ResultsScreen
public class ResultsPanel : MonoBehaviour 
{	
	private PlayerStatTracker _playerStats;
	private MissionFinishResponse _serverResponse;
	private bool _initialized;
	private Mission _mission;
	private bool _missionSuccessful;
	
	/// <summary>
	/// Subclasses wait for initialized in their Start coroutines, so this call must come before
	/// their content is set up.
	/// </summary>
	public void Initialize(PlayerStatTracker playerStats, MissionFinishResponse serverResponse, Mission currentMission, bool missionSuccessful) 
	{
		_playerStats = playerStats;
		_serverResponse = serverResponse;
		_initialized = true;
		_mission = currentMission;
		_missionSuccessful = missionSuccessful;
	}
	
	//! Perform an action after the ResultsScreen scrolls to this panel
	public virtual IEnumerator DoPostScrollAnimations()
	{
		yield break;
	}
	
	/// <summary>
	/// Base panels always show; subclasses may override this to hide a panel.
	/// </summary>
	public virtual bool ShouldShow(PlayerStatTracker playerStats, MissionFinishResponse serverResponse)
	{
		return true;
	}	

	//We are making these properties because all the children need access to these properties
	public bool missionSuccessful {  get { return _missionSuccessful; } }
	public Mission mission {  get { return _mission; } }
	public bool initialized { get { return _initialized; } }
	public PlayerStatTracker playerStats { get { return _playerStats; } }
	public MissionFinishResponse serverResponse { get { return _serverResponse; } }
}
