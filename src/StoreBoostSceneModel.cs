/*
 * Empty scene model type used by the store boost controller.
 */
using UnityEngine;

public class StoreBoostSceneModel : SceneModel 
{

}
