/*
 * On Start, sets the persistent top HUD heading, then lays out copies of a button prefab in a
 * horizontal row. The row starts at the prefab's position and steps right by buttonGap.x. Each
 * copy goes under the scroller parent and is linked to the scroll camera. The content boundary is
 * then widened and recentred to span the row, so dragging can reach every button.
 */
using UnityEngine;
using ThriftDataModel;

public class StoreRechargbleSceneController : GameSceneController< StoreRechargbleSceneModel > 
{

	public GameObject storeBigButtonPrefab; 
	public UIWidget contentBoundry;
	
	public UIDraggableCamera scrollCamera;
	public GameObject scrollerItemParent;
	
	public Vector2 buttonGap;
	
	public UILabel nameLabel;
	public UILabel info1Label;
	public UILabel info2Label;
	public UILabel priceLabel;
		
	
	/// <summary>
	/// Fixed button count; nothing in this class changes it.
	/// </summary>
	int itemCount = 8;
	
	void Start()
	{
		PersistentSceneObjects persistantObjectsController = GetComponent< PersistentSceneObjects >();
		TopHUDController topHUDController = persistantObjectsController.GetPersistentObjectComponent< TopHUDController >();
	
		topHUDController.heading.text = "STORE";
		topHUDController.subHeading.text = string.Empty;
		
		PopulateStoreList()	;
	}
	
	void PopulateStoreList()
	{
		SyncDataFromServer();
		
		// With a positive count the loop runs at least once, so firstItemObject and lastItemObject
		// are set before use below.
		if (itemCount > 0)
		{
			GameObject firstItemObject = null;
			GameObject lastItemObject = null;
			
			Vector3 currentPos = storeBigButtonPrefab.transform.position;
			
			for (int count = 0; count < itemCount; count++)
			{
				lastItemObject = CreateScrollButtonWithDefaultsAtPosition(storeBigButtonPrefab, currentPos);
				// Only x advances; with a gap of 200 and 8 buttons, the last sits 1400 to the
				// right of the first.
				currentPos.x += buttonGap.x;
				
				if(count == 0)
				{
					firstItemObject = lastItemObject;
				}
			}
			
			//update range boundry to fit all buttons
			contentBoundry.width += (int)Mathf.Abs(firstItemObject.transform.localPosition.x - lastItemObject.transform.localPosition.x);
			// Centres the boundary on the midpoint between the first and last buttons' world
			// positions.
			contentBoundry.transform.position = (firstItemObject.transform.position + lastItemObject.transform.position)/2;
		}
	}
	
	GameObject CreateScrollButtonWithDefaultsAtPosition(GameObject prefab, Vector3 pos)
	{
		GameObject newButton = (GameObject)Instantiate(prefab);
		UIDragCamera dragCamComponent = newButton.GetComponent<UIDragCamera>();
		
		newButton.transform.position = pos;
		// Setting parent keeps the world position assigned above.
		newButton.transform.parent = scrollerItemParent.transform;
		dragCamComponent.draggableCamera = scrollCamera;
		return newButton;
	}
	
	void SyncDataFromServer()
	{
	}
}
