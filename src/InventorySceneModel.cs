/*
 * Scene model with no members of its own, inheriting everything from SceneModel.
 */
using UnityEngine;

using ThriftDataModel;
using ThriftProtocol;

public class InventorySceneModel : SceneModel
{
}
