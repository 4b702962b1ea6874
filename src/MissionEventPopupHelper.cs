/*
 * Shows a popup for an event by looking up its record in the event master table and opening a
 * scene built from that record's URL.
 */
using UnityEngine;

using ThriftDataModel;
using static PopupController;

public class MissionEventPopupHelper
{
    public static void ShowMissionEventPopup(int eventID)
    {
			DataModel     d = Singleton<DataModelManager>.Instance.DataModel;
			EventMaster 		e = d.EventMaster[eventID];
			MissionEventSceneModel sceneModel = new MissionEventSceneModel(e.Url);
			PopupController.PopupManager.Show(sceneModel);
    }
}
