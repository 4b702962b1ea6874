/*
 * Shows a reminder for the currently running event. It fills the banner, title and description
 * only when the event is accessible and exists. Each button closes the popup first, then runs the
 * model's cancel or ok action if one is set.
 */
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class EventReminderPopupController : PopupController
{
    public UILabel title;
    public UILabel description;
    public ItemIcon banner;

    protected EventReminderPopupSceneModel model;

    private void Start()
    {
        model = (EventReminderPopupSceneModel)sceneModel;
        // When the event is not accessible, reminderEvent is null and the widgets keep whatever
        // content the prefab has.
        EventMaster reminderEvent = PlayerInventory.IsCurrentEventAccessible ? Singleton<DataModelManager>.Instance.DataModel.CurrentlyRunningEvent : null;
        if(reminderEvent != null) {
			banner.setIcon(reminderEvent.EventAsset, Singleton<DataModelManager>.Instance.DataModel.GetEventAssetBundleId(reminderEvent));
			title.text = reminderEvent.Title;
			description.text = reminderEvent.Description;
		}
    }

    private void OnCloseButton()
    {
        Close();
        
        if(model.cancelAction != null)
            model.cancelAction();
    }

    private void OnEventButton()
    {
        Close();
        
        if(model.okAction != null)
            model.okAction();
    }
}
