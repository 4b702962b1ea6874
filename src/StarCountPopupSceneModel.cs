/*
 * Popup model holding a map id and close callback; the constructor sets only the map id and the
 * scene.
 */
using System;

using UnityEngine;

public class StarCountPopupSceneModel : PopupController.Model
{
    public int mapId;
    public Action closeAction;

    public StarCountPopupSceneModel (int mapId)
    {
        this.mapId = mapId;

        scene = SceneRegistry.Scene.StarCountPopupScene;
    }
}
