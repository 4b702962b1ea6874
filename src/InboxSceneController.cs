using System.Linq;
using UnityEngine;

/// <summary>
/// The inbox screen: the pool of its table's rows, one InboxItemController per gift in the
/// profile's GiftInbox. A row's claim refills the table (UIPoolTable.UpdateItems), which reads the
/// gifts again.
/// </summary>
public class InboxSceneController : GameSceneController<SceneModel>, TableItemFactory
{
	public UIPoolTable table;
	public UIScrollView scrollView;
	public InboxItemController rowPrefab;

	private void Start()
	{
		Singleton<StartupManager>.Instance.Callback(() => table.SetItemPool(this));
	}

	#region TableItemFactory Implementation
	public int GetItemCount()
	{
		return Singleton<UserProfileManager>.Instance.UserProfile.GiftInbox.Count;
	}

	public GameObject GetItem(int index)
	{
		InboxItemController row = (InboxItemController)Instantiate(rowPrefab);
		row.Initialize(Singleton<UserProfileManager>.Instance.UserProfile.GiftInbox.Values.ElementAt(index), table, scrollView);
		return row.gameObject;
	}

	public int GetItemHeight(int index, int atWidth)
	{
		return rowPrefab.GetComponent<UIWidget>().height;
	}

	public void ReleaseItem(GameObject item)
	{
		Destroy(item);
	}
	#endregion
}
