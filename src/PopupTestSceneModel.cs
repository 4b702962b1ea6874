/*
 * Empty scene model that gives the popup test controller its type.
 */
using UnityEngine;

public class PopupTestSceneModel : SceneModel
{
}
