/*
 * Spreads an item array across the fixed InventoryItem cells, one item per cell in order.
 */
using UnityEngine;

public class InventoryRow : MonoBehaviour 
{
	public InventoryItem[] rowItems;
	
	public int ItemsPerRow  {
		get { return rowItems.Length; }
	}
	
	public void InitRow(ThriftDataModel.Item[] items)
	{
		if(rowItems.Length == 0)
			return;
		
		for(int i = 0; i < rowItems.Length; ++i)
		{
			// Cells past items.Length are hidden, e.g. 4 cells with 2 items hides cells 2 and 3;
			// items beyond the cell count are ignored.
			if(items.Length > i)
			{
				rowItems[i].InitItem(items[i]);
			}
			else
			{
				rowItems[i].gameObject.SetActive(false);
			}
		}
	}
}
