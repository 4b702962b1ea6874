/*
 * Sets a category header label's text to the given name.
 */
using UnityEngine;

public class InventoryCategory : MonoBehaviour 
{
	public UILabel categoryName;
	
	public void InitCategory(string name)
	{
		categoryName.text = name;		
	}
}
