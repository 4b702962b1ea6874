/*
 * Shows one leaderboard tier: its rank range, a "TIER n" name and the default icon. Initialize
 * fills all three from a tier, and SetDefaults clears the labels and resets the icon.
 */
using UnityEngine;

[RequireComponent(typeof(LeaderBoardDetailViewController))]
public class LeaderBoardDetailView : MonoBehaviour
{	
	[SerializeField]
	private Texture2D _defaultIcon;
	[SerializeField]
	private UILabel _nameLabel;	
	[SerializeField]
	private UILabel _rangeLabel;
	[SerializeField]
	private UITexture _iconTexture;
	
	private ThriftDataModel.LeaderboardTier _leaderBoardTier;
	
	public void Initialize(ThriftDataModel.LeaderboardTier leaderBoardTier)
	{
		_leaderBoardTier = leaderBoardTier;
		
		_rangeLabel.text = _leaderBoardTier.MinRank.ToString() + " - " + _leaderBoardTier.MaxRank.ToString();
		
		//get the tier name
		SetTierName();
		
		DownloadIcon();
	}
		
	public void SetDefaults()
	{
		_iconTexture.mainTexture = _defaultIcon;
		_nameLabel.text = string.Empty;
		_rangeLabel.text = string.Empty;
	}
			
	private void SetTierName()
	{
		// The tier number is its position in the data model's tier list for the same event plus
		// one, so index 0 gives "TIER 1" and a tier not found (-1) gives "TIER 0".
		int tierIndex = Singleton<DataModelManager>.Instance.DataModel.LeaderboardTiers[_leaderBoardTier.EventId].IndexOf(_leaderBoardTier);
		_nameLabel.text = "TIER " + (tierIndex + 1).ToString();
	}
	
	private void DownloadIcon()
	{
		// Assigns the default icon only; nothing is downloaded here.
		_iconTexture.mainTexture = _defaultIcon;
	}
}
