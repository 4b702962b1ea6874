using System.Collections.Generic;
using System.Linq;
using ThriftDataModel;
using ThriftProtocol;
using UnityEngine;

/// <summary>
/// The inventory screen: the data model's items grouped by kind, each group under its header and
/// in rows of the row prefab's ItemsPerRow cells, showing the wallet's counts. Rebuilt whenever the
/// profile changes.
/// </summary>
public class InventorySceneController : GameSceneController<InventorySceneModel>
{
	public UITable table;
	public InventoryCategory categoryPrefab;
	public InventoryRow rowPrefab;

	private readonly List<GameObject> shown = new List<GameObject>();

	private void Start()
	{
		Singleton<StartupManager>.Instance.Callback(() => {
			Singleton<UserProfileManager>.Instance.Updated += OnProfileUpdated;
			Refresh();
		});
	}

	private void OnDestroy()
	{
		Singleton<UserProfileManager>.Instance.Updated -= OnProfileUpdated;
	}

	private void OnProfileUpdated(UserProfile profile)
	{
		Refresh();
	}

	private void Refresh()
	{
		// Old rows leave the table at once, so Reposition lays out only the new ones.
		foreach (GameObject old in shown)
		{
			old.transform.parent = null;
			Destroy(old);
		}
		shown.Clear();
		foreach (IGrouping<ItemType, Item> kind in Singleton<DataModelManager>.Instance.DataModel.Items.Values.GroupBy(i => i.ProductType).OrderBy(g => g.Key))
		{
			GameObject category = NGUITools.AddChild(table.gameObject, categoryPrefab.gameObject);
			category.GetComponent<InventoryCategory>().InitCategory(kind.Key.ToString());
			shown.Add(category);
			Item[] items = kind.ToArray();
			for (int i = 0; i < items.Length; i += rowPrefab.ItemsPerRow)
			{
				GameObject row = NGUITools.AddChild(table.gameObject, rowPrefab.gameObject);
				row.GetComponent<InventoryRow>().InitRow(items.Skip(i).Take(rowPrefab.ItemsPerRow).ToArray());
				shown.Add(row);
			}
		}
		table.Reposition();
	}
}
