using UnityEngine;
using System.Collections.Generic;
using System;

//currently supporting only vertical scrollviews. 
[RequireComponent(typeof(UIScrollView))]
public class PerpetualScrollView : MonoBehaviour
{
	//invoked whenever the scrollview is updated (item added, scrolled, re-initialized)
	public event Action<List<PerpetualScrollViewItem>> OnScrollViewUpdated;
	
	/// <summary>
	/// Shifts the first row's position from the panel top: y moves it up or down, x moves the
	/// column sideways.
	/// </summary>
	[SerializeField] private Vector2 _offset;
	[SerializeField] private GameObject _perpetualScrollViewItemPrefab;
	/// <summary>
	/// Number of rows built by CreateItems(); rows are recycled, never created while scrolling.
	/// </summary>
	[SerializeField] private int _numOfPrefabInstances;
	
	//Range of logical item ids to show. the item prefab must have an id property.
	[SerializeField] private int _minItemId = 1;
	[SerializeField] private int _maxItemId = int.MaxValue;
	
	//Will invoke OnScrollViewUpdated if the id of the current first item's id differs from the last time it was invoked by more than this value.
	[SerializeField] private int _syncAfterIdDifference = 2;
	
	private Vector2 _itemDimensions;
	private UIScrollView _scrollView;
	private List<PerpetualScrollViewItem> _items;
	
	private Vector3 _centerWorldPos;
	private Vector3 _centerLocalPos;
	private Vector3 _topLocalPos;
	
	/// <summary>
	/// First id seen at the last OnScrollViewUpdated fired from LateUpdate, used to throttle that
	/// event while scrolling.
	/// </summary>
	private int _firstIdOnLastScrollViewSync;
	
	//Public properties
	public List<PerpetualScrollViewItem> Items { get { return _items; } }
	public Vector3 LocalOffset { get { return _offset; } }
	public GameObject ScrollItemPrefab { get { return _perpetualScrollViewItemPrefab; } }
	
	#region Private properties
	
	private PerpetualScrollViewItem FirstItem
	{
		get 
		{
			if (_items != null && _items.Count > 0)
			{
				return _items[0];
			}
			
			return null;
		}
	}
	
	private PerpetualScrollViewItem LastItem
	{
		get 
		{
			if (_items != null && _items.Count > 0)
			{
				return _items[_items.Count - 1];
			}
			
			return null;
		}
	}
	
	public int MaxItemId
	{
		get { return _maxItemId; }
		// Setting the max id immediately hides rows whose id now exceeds it.
		set { _maxItemId = value; SetItemsActiveBasedOnMaxId(); }
	}
	
	#endregion
	
	#region Public methods
	
	public void Initialize(int minItemId, int maxItemId)
	{
		Initialize(minItemId, maxItemId, _numOfPrefabInstances);
	}
	
	public void Initialize(int minItemId, int maxItemId, int numOfPrefabInstances)
	{
		Initialize(minItemId, maxItemId, numOfPrefabInstances, _syncAfterIdDifference);
	}

	/// <summary>
	/// Order matters: ResetPosition must run before CreateItems so the first row is placed at the
	/// freshly computed _topLocalPos, and ResetItems must empty the list so LastItem is null for
	/// that first row.
	/// </summary>
	public void Initialize(int minItemId, int maxItemId, int numOfPrefabInstances, int syncAfterIdDifference)
	{
		_minItemId = minItemId;
		MaxItemId = maxItemId;
		_numOfPrefabInstances = numOfPrefabInstances;
		_syncAfterIdDifference = syncAfterIdDifference;
		
		ResetPosition();
		ResetItems();
		CreateItems();
		
		if (OnScrollViewUpdated != null)
		{
			OnScrollViewUpdated(_items);
		}
	}

	/// <summary>
	/// Ids are expected in ascending order, since the first and last become the allowed min and
	/// max. An empty list sets both to 0 and creates no rows.
	/// </summary>
	public void Initialize(List<int> ids)
	{
		if (ids.Count > 0)
		{
			_minItemId = ids[0];
			MaxItemId = ids[ids.Count - 1];
		}
		else
		{
			_minItemId = 0;
			MaxItemId = 0;
		}
		ResetPosition();
		ResetItems();
		CreateItems(ids);
		
		if(OnScrollViewUpdated != null)
		{
			OnScrollViewUpdated(_items);
		}
	}
	
	public void CenterOnId(int centerOnId)
	{
		// Leaves the scroll view untouched when there are no rows, because IndexOf(null) returns
		// -1.
		int centerItemIndex = _items.IndexOf(FindItemNearestCenter());
		if (centerItemIndex >= 0)
		{
			//id gap between id of the current center item right now, and the new center id we'll set.
			int idGapBetweenCenterItemAndNewCenter = centerOnId - _items[centerItemIndex].Id;
			
			//gap between local position of the current center item right now, and the new center item, shifting all items by this amount moves
			//the new center item to the current center position
			Vector3 gapBetweenCenterItemAndNewCenter = Vector3.up * idGapBetweenCenterItemAndNewCenter * _itemDimensions.y;
			
			//Set new ids starting from the current center item, until the last item,
			//Also move these items so as to align the new center item to the existing center location
			for (int i = centerItemIndex, idToSet = centerOnId; i < _items.Count; i++, idToSet++)
			{
				_items[i].Id = idToSet;
				// Rows are shifted by whole row heights, e.g. moving from id 10 to id 13 with
				// 80-unit rows moves every row 240 units up in local space.
				_items[i].transform.localPosition -= gapBetweenCenterItemAndNewCenter;
			}

			//If the current center item is not the first, set new ids for items before the current center item also,
			//Also move these items so as to align the new center item to the existing center location
			if (centerItemIndex > 0)
			{
				for (int i = centerItemIndex - 1, idToSet = centerOnId - 1; i >= 0; i--, idToSet--)
				{
					_items[i].Id = idToSet;
					_items[i].transform.localPosition -= gapBetweenCenterItemAndNewCenter;
				}
			}
			
			//now balance items relative to the center item
			Balance();

			//shift the scrollview panel by the same amount we shifted the items to make the new center item appear exactly where it was before
			_scrollView.panel.transform.localPosition += gapBetweenCenterItemAndNewCenter;
			// The panel moves one way and the clip offset the other, so the visible region stays
			// over the same rows and no jump shows.
			_scrollView.panel.clipOffset -= new Vector2(gapBetweenCenterItemAndNewCenter.x, gapBetweenCenterItemAndNewCenter.y);
			
			if(OnScrollViewUpdated != null)
			{
				OnScrollViewUpdated(_items);
			}

		}
	}
	
	#endregion
	
	#region Unity lifecycle events
	// Use this for initialization
	void Awake()
	{
		_scrollView = GetComponent<UIScrollView>();
		_items = new List<PerpetualScrollViewItem>();
		
		//grab item dimensions from the prefab
		PerpetualScrollViewItem prefabScrollViewItem = _perpetualScrollViewItemPrefab.GetComponent<PerpetualScrollViewItem>();
		// Dimensions are read once from the prefab, so every row must share this size.
		_itemDimensions = new Vector2(prefabScrollViewItem.Width, prefabScrollViewItem.Height);
	}
	
	void Start()
	{
		ResetPosition();
	}
	
	void OnEnable()
	{
		_scrollView.onDragFinished += HandleOnDragFinished;
	}
	
	void OnDisable()
	{
		_scrollView.onDragFinished -= HandleOnDragFinished;
	}
	
	void LateUpdate()
	{
		// Runs every frame after scrolling has moved the content, so rows are recycled before the
		// next render.
		Balance();
		
		SetItemsActiveBasedOnMaxId();
			
		// Fires only when the first id has moved by more than _syncAfterIdDifference, e.g. 2 means
		// a refresh every third row, not every frame.
		if (OnScrollViewUpdated != null && FirstItem != null && Mathf.Abs(FirstItem.Id - _firstIdOnLastScrollViewSync) > _syncAfterIdDifference)
		{
			_firstIdOnLastScrollViewSync = FirstItem.Id;
			OnScrollViewUpdated(_items);
		}
	}
	#endregion
	
	#region Event handleers
	
	private void HandleOnDragFinished()
	{
		if(OnScrollViewUpdated != null)
		{
			OnScrollViewUpdated(_items);
		}
	}
	
	#endregion
	
	#region Etc private
	//create items from _minItemId to _numOfPrefabInstances
	private void CreateItems()
	{
		GameObject childObj = null;
		PerpetualScrollViewItem createdItem = null;
		
		// Creates ids _minItemId to _minItemId + count - 1, e.g. min 1 and 10 instances gives ids
		// 1 to 10, even past MaxItemId; those rows are hidden by SetItemsActiveBasedOnMaxId.
		for (int i = _minItemId; i < (_minItemId +_numOfPrefabInstances); i++)
		{
			childObj = NGUITools.AddChild(gameObject, _perpetualScrollViewItemPrefab);
			// The first row goes to the top position, and each later row sits one row below the
			// previous one.
			childObj.transform.localPosition = LastItem ? GetNextPostionRelativeToItem(LastItem) : _topLocalPos;
			createdItem = childObj.GetComponent<PerpetualScrollViewItem>();
			createdItem.Id = i;
			_items.Add(createdItem);
		}
	}

	private void CreateItems(List<int> ids)
	{
		GameObject childObj = null;
		PerpetualScrollViewItem createdItem = null;

		for (int i = 0; i < ids.Count; i++)
		{
			childObj = NGUITools.AddChild(gameObject, _perpetualScrollViewItemPrefab);
			childObj.transform.localPosition = LastItem ? GetNextPostionRelativeToItem(LastItem) : _topLocalPos;
			createdItem = childObj.GetComponent<PerpetualScrollViewItem>();
			createdItem.Id = ids[i];
			_items.Add(createdItem);
		}
	}
	
	//Unity's endless scrollview doesn't work if the giant scrollview is too wide/tall - all content fits in view at once.
	//For this check _numOfPrefabInstances > _minItemId - _maxItemId.
	private void Balance()
	{
		int centerItemIndex = _items.IndexOf(FindItemNearestCenter());
		if (centerItemIndex >= 0)
		{
			// Integer division, so with 10 rows the middle index is 5 and with 9 rows it is 4.
			int indexNumForPerfectBalance = Convert.ToInt32(_items.Count / 2);//the list's middle element.
			int gapFromPerfectBalance = Mathf.Abs(indexNumForPerfectBalance - centerItemIndex);//amount of shuffling the list has to do.

			// True when the row nearest the center sits above the middle of the list, so rows must
			// be moved from the back to the front.
			bool gapFromPerfectBalanceIsLarge = (indexNumForPerfectBalance > centerItemIndex);// shuffle front item to back, or last item to front
			
			//shuffle list until it is balanced based on the center
			int shuffleCount = gapFromPerfectBalance; 

			// Each pass moves at most one row; a blocked move still uses up a pass, so the loop
			// always stops after gapFromPerfectBalance passes.
			if (_items != null && _items.Count > 0)
			{
				//take into account scrollview restrictions on min id and max id, and don't shuffle if restricted.
				while (shuffleCount > 0)
				{
					if (gapFromPerfectBalanceIsLarge)
					{
						//if trying to move the last item to the front, only do so if the first id is greater than the list's min allowed id
						if (FirstItem.Id > _minItemId)
						{
							MoveLastToFront();
						}
					}
					else
					{
						//if trying to move the first item to the end, only do so if the last id is smaller than the list's max allowed id
						if (LastItem.Id < MaxItemId)
						{
							MoveFirstToEnd();
						}
					}
					shuffleCount--;
				}
				
			}
		}
		
	}

	//For all items, compare thier id to the max id, and activate or deactivate accordingly
	private void SetItemsActiveBasedOnMaxId()
	{
		for (int i = 0; i < _items.Count; i++)
		{
			// Rows past the max id stay in the list and keep their positions; they are only
			// hidden.
			_items[i].gameObject.SetActive(_items[i].Id <= MaxItemId);
		}
	}
	
	//destroys go's and clears list
	private void ResetItems()
	{
		if (_items != null && _items.Count > 0)
		{
			foreach (PerpetualScrollViewItem child in _items)
			{
				// Destroy is deferred to the end of the frame, but the list is cleared now, so no
				// later code reaches the old rows.
				Destroy(child.gameObject);
			}
			
			_items.Clear();
		}
	}
	
	//this is necessary for the misc calcuations we're doing like determining the item neared to the 'center' of the scrollview.
	private void ResetPosition()
	{
		_scrollView.currentMomentum = Vector3.zero;
		// Momentum is cleared first so the reset position is not immediately moved by a drag still
		// in progress.
		_scrollView.ResetPosition();
		
		_centerLocalPos = gameObject.transform.localPosition;
		_centerWorldPos = gameObject.transform.position;
		
		// Example: a 600-high panel with 80-high rows and zero offset puts the first row center at
		// 260 above center, so its top edge meets the panel top.
		_topLocalPos = _centerLocalPos + Vector3.up * ((_scrollView.panel.height / 2) - (_itemDimensions.y / 2) + _offset.y) + Vector3.right * _offset.x;
	}
	
	//find the item nearest to the 'center' of the scrollview.
	private PerpetualScrollViewItem FindItemNearestCenter()
	{
		if (_items != null && _items.Count > 0)
		{
			float minDistance = float.MaxValue;
			float distance = 0;
			PerpetualScrollViewItem nearest = null;
			
			foreach (PerpetualScrollViewItem item in _items)
			{
				// Squared distance is enough to compare, and it avoids a square root for every
				// row.
				distance = (item.transform.position - _centerWorldPos).sqrMagnitude;
				if (distance < minDistance)
				{
					minDistance = distance;
					nearest = item;
				}
			}
			
			return nearest;
		}
		else
		{			
			return null;
		}
	}
	
	//new postions are calculated after checking which side the scrollview is supposed to endlessly scroll in.
	Vector3 GetNextPostionRelativeToItem(PerpetualScrollViewItem item)
	{
		if (_scrollView.canMoveHorizontally)
		{		
			return new Vector3(item.transform.localPosition.x + _itemDimensions.x, item.transform.localPosition.y, item.transform.localPosition.z);
		}
		else
		{	
			return new Vector3(item.transform.localPosition.x, item.transform.localPosition.y - _itemDimensions.y, item.transform.localPosition.z);
		}
	}
	
	Vector3 GetPrevPostionRelativeToItem(PerpetualScrollViewItem item)
	{
		if (_scrollView.canMoveHorizontally)
		{
			return new Vector3(item.transform.localPosition.x - _itemDimensions.x, item.transform.localPosition.y, item.transform.localPosition.z);
		}
		else
		{
			return new Vector3(item.transform.localPosition.x, item.transform.localPosition.y + _itemDimensions.y, item.transform.localPosition.z);
		}
	}
	
	//gaurantees decreasing list of ids, assumes each item in the scrollview has a greater item id than the one above.
	private void MoveLastToFront()
	{
		// Here the first row already holds the min id, so ids are renumbered upward from the min
		// instead of moving any row.
		if (FirstItem.Id == _minItemId)
		{
			for (int i = 0, newIdVal = _minItemId; i < _items.Count; i++, newIdVal++)
			{
				_items[i].Id = newIdVal;
			}
			return;
		}
		else
		{
			var lastItem = LastItem;
			_items.Remove(LastItem);
			lastItem.transform.localPosition = FirstItem ? GetPrevPostionRelativeToItem(FirstItem) : _topLocalPos;
			// The moved row takes the id just before the first row, keeping ids increasing down
			// the list.
			lastItem.Id = FirstItem ? FirstItem.Id - 1 : 1;
			_items.Insert(0, lastItem);
		}
	}

	//gaurantees increasing list of ids, assumes each item in the scrollview has a greater item id than the one above.
	private void MoveFirstToEnd()
	{
		var firstItem = FirstItem;
		_items.Remove(FirstItem);
		firstItem.transform.localPosition = LastItem ? GetNextPostionRelativeToItem(LastItem) : _topLocalPos;
		// The moved row takes the id just after the last row, e.g. last id 14 makes the recycled
		// row 15.
		firstItem.Id = LastItem ? LastItem.Id + 1 : 1;
		_items.Add(firstItem);
	}
	
	#endregion
}
