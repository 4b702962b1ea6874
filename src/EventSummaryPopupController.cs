/*
 * Shows the player's final points, rank and tier icon for an event. Start clears the labels and
 * sets the default tier texture immediately. After StartupManager is ready, the labels are filled
 * from the model's leaderboard entry and the tier icon is loaded for that rank. Continue hides the
 * popup through PopupManager.
 */
using System.Collections.Generic;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol;

public class EventSummaryPopupController : PopupController
{
    [SerializeField] private UILabel _playerPointsLabel;
    [SerializeField] private UILabel _playerRankLabel;

    [SerializeField] private UITexture _tierIconTexture;
    [SerializeField] private ItemIcon _tierItemIcon;
    [SerializeField] private Texture2D _defaultTierIcon;

    private EventSummaryPopupModel _model;

    void Start()
    {
        _model = sceneModel as EventSummaryPopupModel;
        SetDefaults();
        Singleton<StartupManager>.Instance.Callback(Initialize);
    }

    private void Initialize() 
    {
        _playerPointsLabel.text = _model.PlayerLeaderboardEntry.Points.ToString();
        _playerRankLabel.text = _model.PlayerLeaderboardEntry.Rank.ToString();
        SetTierIcon(_model.EventMaster.EventId, _model.PlayerLeaderboardEntry.Rank);
    }

    private void SetDefaults()
    {
        _tierIconTexture.mainTexture = _defaultTierIcon;
        _playerRankLabel.text = string.Empty;
        _playerPointsLabel.text = string.Empty;
    }

    private void SetTierIcon(int eventId, int rank)
    {
        // Looks up the event's tier list by event id; when no tier contains the rank, nothing is
        // changed.
        LeaderboardTier tier = FindTierForRank(Singleton<DataModelManager>.Instance.DataModel.LeaderboardTiers[eventId], rank);
        if( tier != null ) {
            _tierItemIcon.setIcon(tier.TierAsset, Singleton<DataModelManager>.Instance.DataModel.GetTierAssetBundleId(tier));
        }
    }

    /// <summary>
    /// Returns the first tier whose inclusive MinRank..MaxRank range holds the rank; with tiers 1–5
    /// and 6–20, rank 7 gives the second. A null list or no match gives null.
    /// </summary>
    private LeaderboardTier FindTierForRank(List<LeaderboardTier> tiers, int rank)
    {
        if (tiers != null)
        {
            foreach (LeaderboardTier tier in tiers)
            {
                if (rank >= tier.MinRank && rank <= tier.MaxRank)
                {
                    return tier;
                }
            }
        }
        return null;
    }

    private void OnContinueClick()
    {
        PopupManager.Hide(_model);
    }
}
