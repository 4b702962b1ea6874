/*
 * Popup that shows a map's name and, on confirm, closes itself and passes the new map id to a
 * caller-supplied action.
 */
using System;
using UnityEngine;

public class MapUnlockPopupSceneController : PopupController
{
    public UILabel NameLabel;
    
    protected MapUnlockPopupSceneModel model;
    private Action<int> confirmAction;

    public void Start()
    {
        model = sceneModel as MapUnlockPopupSceneModel;
        NameLabel.text = model.MapName;
        confirmAction = model.ConfirmAction;
    }

    public void OnCloseButton()
    {
        this.Close();
    }
    
    public void OnRollButton()
    {
        // Closes before invoking the action; a null action just closes.
        this.Close();

        if (confirmAction != null)
        {
            confirmAction(model.NewMapId);
        }
    }
}
