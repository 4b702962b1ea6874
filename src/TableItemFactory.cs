using UnityEngine;

/// <summary>
/// Supplies the rows of a UIPoolTable.
/// </summary>
public interface TableItemFactory
{
	int GetItemCount();
	GameObject GetItem(int index);
	int GetItemHeight(int index, int atWidth);
	void ReleaseItem(GameObject item);
}
