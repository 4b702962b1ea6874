/*
 * Scene model with no members of its own beyond SceneModel.
 */
using UnityEngine;

public class MainMenuSceneModel : SceneModel
{
}
