using System.Collections.Generic;
using System.Linq;

namespace ThriftDataModel
{
	public partial class StoreItem
	{
		/// <summary>This bundle's entries (DataModel.StoreBundles[StoreBundleId]), split into character and extras.</summary>
		public StoreBundleItems GetStoreBundleItems() {
			List<StoreBundleItem> items;
			var bundles = Singleton<DataModelManager>.Instance.DataModel.StoreBundles;
			if (bundles == null || !bundles.TryGetValue(StoreBundleId, out items)) {
				items = new List<StoreBundleItem>();
			}
			return new StoreBundleItems(items);
		}

		/// <summary>A buyable bundle that this very mission unlocks, or null.</summary>
		public static StoreItem GetBundleUnlockedAtSpecificLevel(int level) {
			return Bundles().FirstOrDefault(s => s.UnlockedBy != 0 && s.UnlockedBy == level);
		}

		/// <summary>The buyable bundle unlocked most recently by a mission up to this one, or null.</summary>
		public static StoreItem GetBundleUnlockedByLevel(int level) {
			return Bundles().Where(s => s.UnlockedBy <= level).OrderByDescending(s => s.UnlockedBy).FirstOrDefault();
		}

		static IEnumerable<StoreItem> Bundles() {
			var store = Singleton<DataModelManager>.Instance.DataModel.Store;
			if (store == null) {
				return Enumerable.Empty<StoreItem>();
			}
			return store.Values.Where(s => s.IsStoreBundleItem && StoreHelper.CheckItemAvailable(s.Id)).OrderBy(s => s.Priority).ThenBy(s => s.Id).ToList();
		}
	}
}
