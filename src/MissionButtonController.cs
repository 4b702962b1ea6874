/*
 * On Tap, pushes the character-prep scene with this button's mission id in its scene model.
 */
using UnityEngine;

public class MissionButtonController : ButtonController
{
    public int missionId;
    public UILabel label;

    public void Tap()
    {
        var sceneModel = new CharacterPrepSceneModel();
        sceneModel.missionId = missionId;
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.CharacterPrep, sceneModel, false);
    }
}
