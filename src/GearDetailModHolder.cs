/*
 * Shows one gear mod row, either a name with a formatted amount or just a multiplier, applies
 * optional colours, and hides the row when it has nothing to show.
 */
using UnityEngine;
using ThriftDataModel;

public class GearDetailModHolder : MonoBehaviour
{
	public UILabel statName;
	public UILabel statValue;
	public UISprite background;

	public void SetSimpleDetails(float multiplier)
	{
		gameObject.SetActive (true);
		// For example, a multiplier of 1.5 shows as x1.5.
		statValue.text = "x" + multiplier;
	}
	
	public void SetStatDetails(GearMod gearMod, DataModel dataModel)
	{
		gameObject.SetActive (true);
		statName.text = gearMod.Name;	
		
		statValue.text = dataModel.GetGearModAmountForType(gearMod.Unit, gearMod.Amount);
	}

	public void SetStatUIColor(
		Color? bgColor = null, 
		Color? statNameColor = null, 
		Color? statValueColor = null)
	{

		// A null argument leaves that widget's current colour unchanged.
		if (bgColor != null) {
			background.color = (Color) bgColor;
		}
		
		if(statValueColor != null)
		{
			statValue.color = (Color) statValueColor;
		}
	}
	
	public void HideStatDetails ()
	{
		gameObject.SetActive (false);
	}
}
