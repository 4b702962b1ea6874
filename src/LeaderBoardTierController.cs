/*
 * Runs the tier list beside the leaderboard: a scroll view with one row per tier plus the player's
 * You button, raising events when a tier, the player's tier or the friends view is chosen.
 * Initialize must run first; it stores the tiers, builds the rows, captures them in _items and
 * subscribes to their selection events, which OnEnable and OnDisable also attach and detach. Row
 * ids are 1-based indexes into _tiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeaderBoardTierController : MonoBehaviour {

		[SerializeField]private PerpetualScrollView _scrollView;
		[SerializeField]private LeaderboardYouButton _youButton;

		private List<ThriftDataModel.LeaderboardTier> _tiers;
		private List<TierListItem> _items;

		private ThriftDataModel.LeaderboardTier _selectedTier;
		private ThriftProtocol.LeaderboardEntry _playerLeaderboardEntry;

		public event Action<ThriftDataModel.LeaderboardTier> OnLeaderboardTierSelected;
		public event Action<ThriftDataModel.LeaderboardTier> OnYouSelected;
		public event Action<ThriftDataModel.LeaderboardTier> OnFriendSelected;


		/// <summary>
		/// The highlighted row is the one whose tier contains rank 1, which need not be firstTier.
		/// </summary>
		public void Initialize ( List<ThriftDataModel.LeaderboardTier> tiers
		                       , ThriftDataModel.LeaderboardTier firstTier
		                       , ThriftProtocol.LeaderboardEntry playerLeaderboardEntry ) {
			
			_tiers = tiers;
			_selectedTier = firstTier;
			_playerLeaderboardEntry = playerLeaderboardEntry;

			_scrollView.Initialize( 1, _tiers.Count, _tiers.Count );

			_youButton.Initialize( playerLeaderboardEntry );

			SetItemList( _scrollView.Items );

			var selected = FindTierListItemContainingRank( 1 );
			if ( selected != null ) {
				HighlightThisTierListItemOnly( selected );
			}
		}

		/// <summary>
		/// Empty lists let OnEnable subscribe without error before Initialize has supplied rows.
		/// </summary>
		private void Awake () {
			_tiers = new List<ThriftDataModel.LeaderboardTier>();
			_items = new List<TierListItem>();
		}

		private void OnEnable () {
			_scrollView.OnScrollViewUpdated += HandleOnScrollViewUpdated;
			SubscribeItemList ();
		}

		private void OnDisable () {
			_scrollView.OnScrollViewUpdated -= HandleOnScrollViewUpdated;
			UnsubscribeItemList ();
		}

		/// <summary>
		/// Without a tier containing the player's rank, only a popup is shown and no event is
		/// raised.
		/// </summary>
		private void OnYouButtonClick() {
			var youTierItem = FindTierListItemContainingRank ( _playerLeaderboardEntry.Rank );
			if ( youTierItem != null ) {
				_selectedTier = youTierItem.LeaderboardTier;
				HighlightThisTierListItemOnly( youTierItem );

				if ( OnYouSelected != null ) {
					OnYouSelected( youTierItem.LeaderboardTier );
				}
			}
			else {
				PopupManager.Show(StandardPopupDataModel.Ok(
					string.Empty,
					"You have not completed a mission in this event",
					StandardPopupDataModel.StandarPopupType.Normal
					));
			}
		}

		/// <summary>
		/// Clears every tier highlight and passes the first tier, so _tiers must be non-empty.
		/// </summary>
		private void OnFriendButtonClick() {
			_items.ForEach( i => i.Highlight( false ) );

			if ( OnFriendSelected != null ) {
				OnFriendSelected( _tiers[0] );
			}
		}

		/// <summary>
		/// Row id 1 loads _tiers[0]; id n loads _tiers[n - 1].
		/// </summary>
		private void HandleOnScrollViewUpdated ( List<PerpetualScrollViewItem> items ) {
            foreach (var i in items)
            {
                TierListItem item = (TierListItem)i;
                item.LoadTier(_tiers[item.Id - 1]);
            }
		}

		private void HandleTierListItemSelected ( TierListItem item ) {
			_selectedTier = item.LeaderboardTier;
			
			HighlightThisTierListItemOnly( item );

			if ( OnLeaderboardTierSelected != null ) {
				OnLeaderboardTierSelected ( item.LeaderboardTier );
			}
		}

		/// <summary>
		/// Matches tiers by MinRank, so a tier object from elsewhere highlights the equivalent row.
		/// </summary>
		public void HighlightTierListItem ( ThriftDataModel.LeaderboardTier tier ) {
			_items.ForEach( i => i.Highlight (i.LeaderboardTier.MinRank == tier.MinRank) );
		}
		
		private void HighlightThisTierListItemOnly ( TierListItem item ) {
			_items.ForEach( i=> i.Highlight( false ) );
			item.Highlight( true );
		}

		private void UnsubscribeItemList () {
			if ( _items.Count > 0 ) {
				_items.ForEach( i=> i.OnTierListItemSelected -= HandleTierListItemSelected );
			}
		}

		private void SubscribeItemList () {
			if ( _items.Count > 0 ) {
				_items.ForEach( i=> i.OnTierListItemSelected += HandleTierListItemSelected );
			}
		}

		/// <summary>
		/// Handlers are removed from the old rows before the list is replaced, so no row keeps a
		/// stale or doubled subscription.
		/// </summary>
		private void SetItemList ( List<PerpetualScrollViewItem> items ) {
			UnsubscribeItemList ();
			_items.Clear();
			foreach ( TierListItem item in items ) {
				_items.Add( item );
			}
			SubscribeItemList ();
		}

		private TierListItem FindTierListItemContainingRank ( int rank ) {
			foreach ( TierListItem item in _items ) {
				if ( rank >= item.LeaderboardTier.MinRank && rank <= item.LeaderboardTier.MaxRank ) {
					return item;
				}
			}

			return null;
		}
}
