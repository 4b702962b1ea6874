/*
 * Shows one leaderboard tier row in the perpetual scroll view. Setting Id names the row "Tier N"
 * and resets it to the default icon with an empty rank range. LoadTier then writes the "min - max"
 * range and asks the ItemIcon for the tier asset.
 */
using UnityEngine;
using System;
using ThriftDataModel;

public class TierListItem : PerpetualScrollViewItem
{
	private const string HighlightedSpriteName = "LeaderBoard_Tier_Selected";
	private const string NormalSpriteName = "LeaderBoard_Tier_Unselected";

	[SerializeField] private UISprite _backgroundSprite;
	[SerializeField] private UITexture _iconTexture;
	[SerializeField] private UILabel _nameLabel;
	[SerializeField] private UILabel _rangeLabel;
	[SerializeField] private Texture2D _defaultTierIcon;
	[SerializeField] private ItemIcon _tierItemIcon;

	//Keep track of the current loading tier icon since the ItemIcon doesn't have this capability
	private string _loadedTierAsset;
	
	public event Action<TierListItem> OnTierListItemSelected;

	public LeaderboardTier LeaderboardTier { get; private set; }

	public void LoadTier(LeaderboardTier tier)
	{
		LeaderboardTier = tier;
		
		_rangeLabel.text = tier.MinRank.ToString() + " - " + tier.MaxRank.ToString();
		
		SetTierIcon(LeaderboardTier);
	}
	
	public override void OnIdChanged()
	{
		_nameLabel.text = "Tier " + Id.ToString();
		SetDefaults();
	}
	
	private void SetDefaults()
	{
		_loadedTierAsset = string.Empty;		
		_iconTexture.mainTexture = _defaultTierIcon;
		_rangeLabel.text = string.Empty;
	}
	
	private void SetTierIcon(LeaderboardTier tier)
	{
		// The icon is requested only when the asset name differs from the last one requested.
		// SetDefaults empties that marker, so a recycled row requests its icon again.
		if(tier.TierAsset != _loadedTierAsset)
		{
			_tierItemIcon.setIcon(tier.TierAsset, DataModelManager.Instance.DataModel.GetTierAssetBundleId(tier));
			_loadedTierAsset = tier.TierAsset;
		}
	}	
	
	private void OnTierClick()
	{
		if(OnTierListItemSelected != null)
		{
			// Passes this row to subscribers so they can read its LeaderboardTier.
			OnTierListItemSelected(this);
		}
	}
	
	public void Highlight(bool isHighlight)
	{
		_backgroundSprite.spriteName = isHighlight ? HighlightedSpriteName : NormalSpriteName;
	}
}
