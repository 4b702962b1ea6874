using System.Collections.Generic;

namespace ThriftDataModel
{
	public partial class StoreBundleItem
	{
		/// <summary>The character definition this entry gives, or null.</summary>
		public Character GetCharacter() {
			return Singleton<DataModelManager>.Instance.DataModel.CharacterDefinitionForId(ProductId);
		}

		/// <summary>The item this entry gives, or null.</summary>
		public Item GetItem() {
			var items = Singleton<DataModelManager>.Instance.DataModel.Items;
			Item item;
			return items != null && items.TryGetValue(ProductId, out item) ? item : null;
		}
	}
}
