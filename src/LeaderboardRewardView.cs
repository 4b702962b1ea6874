/*
 * Displays one leaderboard reward: a quantity label, the item icon set through
 * PlayerInventory.SetItemIconAndName, and a rarity frame from the data model. SetDefaults hides
 * the slot when a tier has fewer rewards than there are slots.
 */
using UnityEngine;

public class LeaderboardRewardView : MonoBehaviour {
	
		[SerializeField]
		private UISprite _backgroundSprite;
		[SerializeField]
		private UITexture _iconTexture;
		[SerializeField]
		private UILabel _quantityLabel;
		[SerializeField]
		private Texture2D _defaultIcon;
		[SerializeField]
		private ItemDescriptionButtonController _buttonController;
		[SerializeField]
		private RarityController _rarityController;
		
		private ThriftDataModel.LeaderboardReward _reward;
	
		public void Initialize ( ThriftDataModel.LeaderboardReward reward ) {
			_reward = reward;
			// A quantity of 3 shows as X3.
			_quantityLabel.text = "X" + reward.Quantity;
			
			_backgroundSprite.enabled = true;
			_iconTexture.enabled = true;
			
			SetIconTexture( reward );
		}
		
		public void SetDefaults () {
			_quantityLabel.text = string.Empty;
			
			_backgroundSprite.enabled = false;
			_iconTexture.enabled = false;
			_iconTexture.mainTexture = _defaultIcon;

			_rarityController.SetAllActive( false );
		}
		
		private void SetIconTexture ( ThriftDataModel.LeaderboardReward reward ) {
			string name = string.Empty;
			PlayerInventory.SetItemIconAndName(
			reward.ProductType,
			reward.ProductId,
			ref _buttonController,
			ref name );

			_rarityController.SetRarity( GetRarity( reward.ProductId, reward.ProductType ) );
		}

		/// <summary>
		/// Reads the rarity of armor, melee and ranged items from the matching data model table by
		/// product id; other item types return -1.
		/// </summary>
		private int GetRarity ( int productId, ThriftProtocol.ItemType productType ) {
			switch ( productType ) {
				case ThriftProtocol.ItemType.Armor:
					return Singleton<DataModelManager>.Instance.DataModel.Armor[productId].Rarity;
				case ThriftProtocol.ItemType.MeleeWeapon:
					return Singleton<DataModelManager>.Instance.DataModel.WeaponsMelee[productId].Rarity;
				case ThriftProtocol.ItemType.RangedWeapon:
					return Singleton<DataModelManager>.Instance.DataModel.WeaponsRanged[productId].Rarity;
				default:
					return -1;
			}
		}
}
