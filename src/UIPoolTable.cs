/*
 * Lays out one empty placeholder widget per item of a TableItemFactory and fills only the
 * placeholders that the panel can see. It takes an item from the factory when a row becomes
 * visible and releases it when the row scrolls out. Row heights come from the factory, so layout
 * happens once through Reposition, and the table's LateUpdate is left empty. UpdateItems releases
 * every shown item, destroys all placeholders and rebuilds them from the same factory.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPoolTable : UITable 
{
	private TableItemFactory itemPool;

	public bool autoAnchorChildrenWidth = true;
	
	/// <summary>
	/// Maps a row index to the pooled item parented under that placeholder, and an index is absent
	/// while its row is off-screen.
	/// </summary>
	private Dictionary<int, GameObject> visibleChildren = 
		new Dictionary<int, GameObject>();
	
	// items: Any list where the objects go
	public void SetItemPool(TableItemFactory items)
	{
		Init();
		itemPool = items;
		
		for (int i = 0; i < itemPool.GetItemCount(); i++)
		{
			UIWidget widget = NGUITools.AddWidget<UIWidget>(gameObject);
			mChildren.Add(widget.transform);
			widget.pivot = UIWidget.Pivot.TopLeft;
			widget.leftAnchor.target = mPanel.transform;
			widget.rightAnchor.target = mPanel.transform;
			widget.rightAnchor.absolute = 1;
			// Placeholders take the panel width, so the factory can size each row's height for
			// that width.
			widget.width = (int) mPanel.width;
			widget.height = itemPool.GetItemHeight(i, widget.width);
		}
		
		Reposition ();
	}
	
	public void UpdateItems()
	{
		foreach (KeyValuePair<int, GameObject> kvp in visibleChildren)
		{
			// Items are unparented before release, so destroying the placeholders below does not
			// also destroy the pooled items.
			kvp.Value.transform.parent = null;
			kvp.Value.SetActive(false);
			itemPool.ReleaseItem(kvp.Value);
		}
		
		visibleChildren.Clear ();
		foreach(Transform t in children)
		{
			t.transform.parent = null;
			GameObject.Destroy(t.gameObject);
		}
		
		children.Clear ();
		
		SetItemPool(itemPool);
	}

	protected override void Start() { Init(); }
	protected override void LateUpdate() {}
	
	private void Update()
	{
		for(int i = 0; i < children.Count; i++)
		{
			bool visible = mPanel.IsVisible(children[i].GetComponent<UIWidget>());
			GameObject child = null;
			visibleChildren.TryGetValue (i, out child);
			
			if(visible && child == null)
			{	
				// We don't have this item yet, get one from the item pool
				GameObject item = itemPool.GetItem (i);
				visibleChildren [i] = item;
				
				Transform t = item.transform;
				t.parent = children[i].transform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
				item.layer = children[i].gameObject.layer;
				
				// Width matches the panel, rounded to whole pixels, and the optional anchoring
				// below then keeps it matched to the placeholder.
				item.GetComponent<UIWidget>().width = Mathf.RoundToInt(mPanel.width);
				
				if(autoAnchorChildrenWidth)
				{
					ListUtil.AnchorWidth(t.parent, item.GetComponent<UIWidget>());
				}
				
				NGUITools.SetActive(item, true);
			} 
			else if(!visible && child != null) 
			{
				GameObject item = child;
				
				visibleChildren.Remove (i);
				// Unparenting lets the item outlive its placeholder while it waits in the pool.
				item.transform.parent = null;
				item.SetActive (false);
				
				// Return the item to the item pool
				itemPool.ReleaseItem (item);
			}
		}
	}
}
