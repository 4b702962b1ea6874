using System.Linq;
using ThriftDataModel;

/// <summary>
/// The leaderboard popup: lists the event's tiers and starts the detail view on the player's own
/// rank, or, for a player with no rank yet, on the tier that the list highlights (rank 1's);
/// choosing a tier, "you" or friends in the tier list moves the detail view there.
/// </summary>
public class LeaderBoardPopupController : PopupController
{
	public LeaderBoardDetailViewController detailView;
	public LeaderBoardTierController tierController;

	private void Start()
	{
		LeaderBoardPopupModel model = (LeaderBoardPopupModel)sceneModel;
		int eventId = model.EventMaster.EventId;
		tierController.OnLeaderboardTierSelected += tier => detailView.InitializeForRankNumber(tier.MinRank, eventId);
		tierController.OnYouSelected += tier => detailView.InitializeForCurrentPlayer(eventId);
		tierController.OnFriendSelected += tier => detailView.InitializeForFriends(eventId);

		LeaderboardTier[] tiers = Singleton<DataModelManager>.Instance.DataModel.LeaderboardTiersList(eventId);
		tierController.Initialize(tiers.ToList(), tiers[0], model.PlayerLeaderboardEntry);
		detailView.CurrentPlayerName = model.PlayerLeaderboardEntry.Nickname;
		if (Singleton<DataModelManager>.Instance.DataModel.TierForRank(model.PlayerLeaderboardEntry.Rank, eventId) != null)
		{
			detailView.InitializeForCurrentPlayer(eventId);
		}
		else
		{
			detailView.InitializeForRankNumber(1, eventId);
		}
	}
}
