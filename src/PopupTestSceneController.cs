/*
 * Test scene controller that opens two sample popups, a Cancel/Ok one and a one-button textured
 * one. Their callbacks only print to the console.
 */
using UnityEngine;

public class PopupTestSceneController : GameSceneController<PopupTestSceneModel>
{
	

	public void Popup1()
	{
		StandardPopupDataModel model = StandardPopupDataModel.CancelOk (
			"Hello", "really long message here",
			Ok,
			Cancel,
			StandardPopupDataModel.StandarPopupType.Normal);
		PopupManager.Show(	model );
	}
	
	
	public void Popup2()
	{
		// The texture argument is null, so this popup is shown without an image.
		StandardPopupDataModel model = TexturedPopupSceneModel.OneWithTexture (null,
			"One button", "suppossed to be a long one here",
			"Hm?", 
			Ok);
		
		PopupManager.Show(model);
	}
	
	public void Ok()
	{		
		print ("OK");
	}
	
	public void Cancel()
	{
		print("CANCEL");
	}
}
