/*
 * Before base Awake runs, copies this scene's lockStartupConnection flag onto the shared
 * StartupManager.
 */
using UnityEngine;

public class GameSceneController<T> : SceneController<T> where T:SceneModel {
	
	public bool lockStartupConnection = false;
	
	public override void Awake() {
		Singleton<StartupManager>.Instance.lockStartupConnection = lockStartupConnection;
		base.Awake();
	}
	
}
