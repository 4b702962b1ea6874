/*
 * Popup model built from a Map, copying its name and id and storing an optional confirm callback
 * that takes an int; map must be non-null.
 */
using System;

using UnityEngine;

using ThriftDataModel;

public class MapUnlockPopupSceneModel : PopupController.Model
{
    public string MapName;
    public int NewMapId;
    public Action<int> ConfirmAction;
    
    // Constructor
    public MapUnlockPopupSceneModel(Map map, Action<int> confirmAction = null) {
        MapName = map.MapName;
        NewMapId = map.MapId;

        ConfirmAction = confirmAction;

        this.scene = SceneRegistry.Scene.MapUnlockPopupScene;
    }
}
