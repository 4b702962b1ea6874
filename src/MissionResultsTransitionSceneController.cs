/*
 * Transition scene that, on Start, sends the finish-mission request with the level score when a
 * sender is set, and disables its UI camera before transitioning out.
 */
using System;
using UnityEngine;
using ThriftProtocol;
using ThriftDataModel;

public class MissionResultsTransitionSceneController : GameSceneController<MissionResultsTransitionSceneModel> {
	private void Start() {
		if(model.SendFinishMissionRequest != null) {
			model.SendFinishMissionRequest(model.levelScore, model.mfr);
		}
	}

	public override void OnPrepareTransitionOut(SceneTransitionManager.Type type) {
		base.OnPrepareTransitionOut(type);
		this.GetComponent<UICamera>().enabled = false;
	}
}
