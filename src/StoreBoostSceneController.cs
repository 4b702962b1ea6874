/*
 * Store boost scene controller bound to StoreBoostSceneModel; adds no behaviour.
 */
using ThriftDataModel;
using UnityEngine;

public class StoreBoostSceneController : GameSceneController<StoreBoostSceneModel>
{
	
}
