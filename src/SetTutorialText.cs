/*
 * When enabled, fills the title and body labels from the data model's tutorial text entry for id,
 * or logs an error if the id is missing.
 */
using UnityEngine;

public class SetTutorialText : MonoBehaviour {
	public UILabel title;
	public UILabel text;
	public int id;

	void OnEnable() {
		// This runs on every enable, so re-enabling the object picks up the current data model.
		if(Singleton<DataModelManager>.Instance.DataModel.TutorialText.ContainsKey(id))
		{
			title.text = Singleton<DataModelManager>.Instance.DataModel.TutorialText[id].Title;
			text.text = Singleton<DataModelManager>.Instance.DataModel.TutorialText[id].Text;
		}
		else
		{
			Debug.LogError("Tutorial text id: " + id + " does not exist in DataModel!");
		}
	}
}
