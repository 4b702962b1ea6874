/*
 * Scene model with no members of its own beyond SceneModel.
 */
using UnityEngine;
using ThriftDataModel;

public class MinigameSceneModel : SceneModel
{
}
