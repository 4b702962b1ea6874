/*
 * Button that opens a Help web popup for the tutorial link stored under linkKey.
 */
using UnityEngine;
using ThriftDataModel;

public class WebLinkButtonController : ButtonController 
{
	public string linkKey;
	private TutorialLink linkData;
	
	void Start()
	{
		target = gameObject;
		functionName = "OnButtonPressed";
		
		// The lookup waits for startup. Unknown keys fall back to the Default entry, and presses
		// before then do nothing because linkData is still null.
		Singleton<StartupManager>.Instance.Callback(() =>
        {
			if (Singleton<DataModelManager>.Instance.DataModel.TutorialLinks.ContainsKey(linkKey))
				linkData = Singleton<DataModelManager>.Instance.DataModel.TutorialLinks[linkKey];
			else
				linkData = Singleton<DataModelManager>.Instance.DataModel.TutorialLinks["Default"];	
        });
	}

	void OnButtonPressed()
	{
		if (linkData != null)
		{
			WebviewPopupSceneModel model = new WebviewPopupSceneModel(linkData.LinkUrl,"Help");
			PopupManager.Show(model);
		}
	}
}
