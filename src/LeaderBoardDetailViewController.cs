/*
 * Drives a leaderboard detail panel that shows one window of ranks, the current player's
 * neighbourhood or the Facebook friends list, all fed by server requests through SessionManager.
 * Each public entry point issues one asynchronous request. Its callback stores the returned
 * entries in _currentLeaderboardsEntries, sets the tier, and rebuilds the scroll view and rewards
 * through InitData or InitFriendData. It then forces LoadLeaderboardEntries to fill the visible
 * rows, which the scroll view also calls on each update while the component is enabled.
 * _isRequestBeingProcessed is shared by the rank, player and friends server requests, so only one
 * runs at a time and navigation does nothing until it returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Facebook.MiniJSON;
using LitJson;

[RequireComponent( typeof(LeaderBoardDetailView) )]
public class LeaderBoardDetailViewController : MonoBehaviour
{
	
		[SerializeField]private PerpetualScrollView _scrollView;
		[SerializeField]private LeaderboardRewardView[] _rewardViews;
		[SerializeField]private ItemIcon _tierItemIcon;
		[SerializeField]private Transform _navButtons;
		[SerializeField]private Transform _connectFBButton;
		/// <summary>
		/// Base local Y of the navigation buttons; InitData moves them further down by one row
		/// height per displayed rank.
		/// </summary>
		[SerializeField]private float _navButtonOffsetY;
		[SerializeField]private UILabel _rangeLabel;
		private LeaderBoardDetailView _view;
		/// <summary>
		/// Set while a server request is outstanding; the request paths and MoveTierViewRange check
		/// it, and the callbacks clear it once they handle the response.
		/// </summary>
		private bool _isRequestBeingProcessed;
		/// <summary>
		/// Range of the outstanding request, compared in ProcessRequestRange; reset to the default
		/// 0..0 when a request finishes.
		/// </summary>
		private Range _requestBeingProcessed;
		/// <summary>
		/// Guards only the Facebook friends Graph call; the server request that follows it uses
		/// _isRequestBeingProcessed.
		/// </summary>
		private bool _fbFriendsBeingProcessed;
		private ThriftDataModel.LeaderboardTier _tier;
		private List<ThriftDataModel.LeaderboardReward> _rewards;
		/// <summary>
		/// Last server entries; keys are matched against scroll item ids in LoadLeaderboardEntries
		/// and used directly as ids in InitFriendData. Null until the first response, which makes
		/// LoadLeaderboardEntries return early.
		/// </summary>
		private Dictionary<int, ThriftProtocol.LeaderboardEntry> _currentLeaderboardsEntries;
		/// <summary>
		/// Rank of the current player to highlight, or -1 when none applies, as in range browsing
		/// or when the nickname is absent from the friends list.
		/// </summary>
		private int _playerLeaderboardRankNumber;
		/// <summary>
		/// First rank of the window on screen; the arrow handlers compute their offsets from it.
		/// </summary>
		private int _currentStartRank = 1;
		/// <summary>
		/// TotalEntries from the last range response; 0 before any such response, which disables
		/// the snap-back in the arrow handlers.
		/// </summary>
		private int _totalEntriesOnLastCall;
		/// <summary>
		/// Compared with each friend entry's Nickname to locate the player in the friends
		/// leaderboard.
		/// </summary>
		public string CurrentPlayerName;



		/// <summary>
		/// Inclusive rank interval min..max, used both for displayed windows and for the pending
		/// request.
		/// </summary>
		private struct Range
		{
			public int min;
			public int max;

			public bool Contains( int n )
			{
				return n >= min && n <= max;
			}

			public bool Equals ( Range range ) {
				return min == range.min && max == range.max;
			}
		}

		/// <summary>
		/// Rank distance of one fast-arrow jump, before alignment to the 20-rank grid.
		/// </summary>
		private const int FAST_BUTTON_SKIP = 10000;



		public ThriftDataModel.LeaderboardTier DisplayerTier {
			get { return _tier; }
		}

		#region INITIALIZE
		/// <summary>
		/// Ignored while any request runs; otherwise looks up the tier for startRank, aligns a
		/// window to it and requests those entries.
		/// </summary>
		public void InitializeForRankNumber ( int startRank, int eventId ) {
			
			if ( _isRequestBeingProcessed ) {
				return;
			}

			_connectFBButton.gameObject.SetActive( false );
			_scrollView.gameObject.SetActive( true );

			_tier = Singleton<DataModelManager>.Instance.DataModel.TierForRank( startRank, eventId );
			Range range = GenerateViewRangeForRank( startRank, _tier.MinRank, _tier.MaxRank );

			ProcessRequestRange( range );
		}

		/// <summary>
		/// The window here comes from the ranks the server returns around the player rather than
		/// from a computed range.
		/// </summary>
		public void InitializeForCurrentPlayer ( int eventId ) {
			
			if ( _isRequestBeingProcessed ) {
				return;
			}
			
			_connectFBButton.gameObject.SetActive( false );
			_scrollView.gameObject.SetActive( true );


			ProcessPlayerDataRequest( eventId );
		}

		/// <summary>
		/// Requires _tier to be set beforehand, since RefreshTierData reads it; centres the list on
		/// centerOnId once rows and buttons are placed.
		/// </summary>
		private void InitData ( Range viewRange, int centerOnId ) {
			
			_currentStartRank = viewRange.min;
			
			_scrollView.Initialize( viewRange.min, viewRange.max, 9, 2 );
			
			RefreshTierData();

			// For 41..61 (21 rows) with 80-unit items, y = _navButtonOffsetY - 1680.
			_navButtons.transform.localPosition = new Vector3( 0, _navButtonOffsetY + Mathf.Max(0, viewRange.max - viewRange.min + 1) * -_scrollView.ScrollItemPrefab.GetComponent<UIWidget>().height, 0 );

			// The label is cleared when max is below min or min is not positive.
			if ( viewRange.max >= viewRange.min && viewRange.min > 0 ) {
				_rangeLabel.text = viewRange.min + " - " + viewRange.max;
			}
			else {
				_rangeLabel.text = String.Empty;
			}

			_scrollView.CenterOnId( centerOnId );

			_navButtons.gameObject.SetActive( true );
		}

		/// <summary>
		/// The scroll view lists exactly the keys of entries, and the nav buttons are hidden since
		/// there is no rank window to page.
		/// </summary>
		private void InitFriendData ( Dictionary<int, ThriftProtocol.LeaderboardEntry> entries ) {
			
			RefreshTierData();
			_navButtons.gameObject.SetActive( false );
			
			var rankIds = entries.Keys.ToList();
			_scrollView.Initialize( rankIds );
		}

		/// <summary>
		/// InitRewards depends on _rewards, so the rewards are loaded first.
		/// </summary>
		private void RefreshTierData () {
			_rewards = Singleton<DataModelManager>.Instance.DataModel.GetRewardsForTier( _tier );
			_tierItemIcon.setIcon(_tier.TierAsset, Singleton<DataModelManager>.Instance.DataModel.GetTierAssetBundleId( _tier ));
			_view.Initialize ( _tier );
			InitRewards();
		}

		/// <summary>
		/// Aligns the window to the 20-rank grid and clamps it to the tier: startRank 45 gives min
		/// = 1 + 45 - 5 = 41 and max = 61, then min is raised to tierMinRank and max lowered to
		/// tierMaxRank where those are tighter.
		/// </summary>
		private Range GenerateViewRangeForRank ( int startRank, int tierMinRank, int tierMaxRank ) {
			var range = new Range();
			range.min = Math.Max( tierMinRank, 1 + startRank - startRank%20 );
			range.max = Math.Min( tierMaxRank, range.min + 20 );

			return range;
		}
		#endregion

		#region FB FRIENDS
		/// <summary>
		/// Issues a GET against the Facebook Graph API and passes the LitJson-parsed body to cb, or
		/// null after logging when the call reports an error.
		/// </summary>
		private void GetFacebookAPI ( string api, Action<JsonData> cb ) {
			FB.API( api, Facebook.HttpMethod.GET, resultGraph => {
				if ( resultGraph.Error != null ) {
					Log.Error( resultGraph.Error );
					cb( null );
					return;
				}

				var data = JsonMapper.ToObject( resultGraph.Text );
				cb( data );
			} );
		}

		/// <summary>
		/// Reads the player's Facebook friends, keeps those whose entry carries an installed field,
		/// adds the player's own id and sends the list to the server. When not logged in it hides
		/// the list and shows the connect button instead.
		/// </summary>
		public void InitializeForFriends ( int eventId ) {
			if ( FB.IsLoggedIn ) {

				if ( _fbFriendsBeingProcessed ) {
					return;
				}

				_fbFriendsBeingProcessed = true;
					
				GetFacebookAPI( "/me/friends?fields=id,installed", results => {
					// Cleared before the null check so a failed Graph call still allows another
					// attempt.
					_fbFriendsBeingProcessed = false;

					if ( results == null ) {
						return;
					}

					var friends = new List<string>();
					
					// Loop through all friends and construct array..
					for ( var i = 0; i < results["data"].Count; i++ ) {
						var item = results["data"][i];
						
						IDictionary map = (IDictionary)item;
						// Only the presence of the key is tested, not its value.
						if ( map.Contains("installed") ) {
							friends.Add( (string)item["id"] );
						}
					}

					// The analytics count excludes the player, whose id is appended next.
					Singleton<TF2Analytics>.Instance.LeaderboardFriends( friends.Count );

					// Add current user id ..
					friends.Add( FB.UserId );
					
					ProcessFriendsRequest( eventId, friends );
				});
			}
			else {
				Log.Warning("InitializeForFriends NOT LOGGED IN!?");
				
				_scrollView.gameObject.SetActive( false );
				_connectFBButton.gameObject.SetActive( true );
			}
		}
		#endregion

		private void InitRewards () {
			for ( var i = 0; i < _rewardViews.Length; i++ ) {
				if ( i < _rewards.Count ) {
					_rewardViews[i].Initialize( _rewards[i] );
				}
				else {
					_rewardViews[i].SetDefaults();
				}
			}
		}

		private void Awake () {
			_view = GetComponent<LeaderBoardDetailView>();
			_isRequestBeingProcessed = false;
		}

		/// <summary>
		/// Highlights the row whose loaded entry has the player's rank; a negative rank, or no such
		/// row among the current items, leaves every row unhighlighted.
		/// </summary>
		private void HighlighPlayerLeaderboardEntry () {
			if ( _playerLeaderboardRankNumber < 0 ) {
				return;
			}

			var playerLeaderboardEntry = FindRankListItemForRank( _playerLeaderboardRankNumber );
			if ( playerLeaderboardEntry != null ) {
				playerLeaderboardEntry.Highlight( true );
			}
		}

		private void HighlightRankListItems ( bool isHighlight ) {
            foreach (var i in this._scrollView.Items)
            {
                RankListItem rankListItem = (RankListItem) i;
                rankListItem.Highlight(isHighlight);
            }
		}

		/// <summary>
		/// Matches on the rank of the entry loaded into each row rather than on the row id; rows
		/// without an entry are skipped.
		/// </summary>
		private RankListItem FindRankListItemForRank ( int rank ) {
            foreach (var i in this._scrollView.Items)
            {
                RankListItem rankListItem = (RankListItem) i;
                if (rankListItem.LeaderboardEntry != null && rank == rankListItem.LeaderboardEntry.Rank) {
                    return rankListItem;
                }
            }
			return null;
		}
		
		/// <summary>
		/// LoadLeaderboardEntries runs on scroll view updates only while the component is enabled.
		/// </summary>
		private void OnEnable () {
			_scrollView.OnScrollViewUpdated += LoadLeaderboardEntries;
		}

		private void OnDisable () {
			_scrollView.OnScrollViewUpdated -= LoadLeaderboardEntries;
		}

		#region REQUESTS
		/// <summary>
		/// On success the window spans the lowest to highest returned rank, the tier switches to
		/// the one containing the player's rank when such a tier exists, and the view is centred on
		/// that rank.
		/// </summary>
		private void ProcessPlayerDataRequest( int eventId ) {
			
			if ( _isRequestBeingProcessed ) {
				return;
			}
			
			_isRequestBeingProcessed = true;
			
			var request = new ThriftProtocol.GetRankRequest();
			request.EventId = eventId;
			
			Singleton<SessionManager>.Instance.GetCurrentUserEventDetailsWithRange(request, (err, response) => {
				if ( this == null ) {
					// Crap ... view got destroyed before the response came back.
					return;
				}
				
				if ( err == null && response.MyRankStats != null ) {
					
					var range = new Range();
					range.min = FindMinRankFromLeaderboardEntries( response.LeaderboardEntries );
					range.max = FindMaxRankFromLeaderboardEntries( response.LeaderboardEntries );;
					
					_playerLeaderboardRankNumber = response.MyRankStats.Rank;
					
					_scrollView.MaxItemId = range.max;
					
					_currentLeaderboardsEntries = response.LeaderboardEntries;
					
					if ( Singleton<DataModelManager>.Instance.DataModel.TierForRank(_playerLeaderboardRankNumber, request.EventId) != null ) {
						_tier = Singleton<DataModelManager>.Instance.DataModel.TierForRank(_playerLeaderboardRankNumber, request.EventId);
					}
					
					InitData( range, _playerLeaderboardRankNumber );
					LoadLeaderboardEntries( _scrollView.Items ); // Forcing a reload, since scroll view does not really get updated.
				}
				else if ( err == null ) {
					Debug.LogError( "LeaderBoardDetailViewController: ProcessPlayerDataRequest: MyRankStats is null" );
				}
				else {
					Debug.LogError( "LeaderBoardDetailViewController: ProcessPlayerDataRequest: " + err );
				}
				
				// Reached after success and both error branches, so the next request can start.
				_isRequestBeingProcessed = false;
				_requestBeingProcessed = new Range();
			});
		}

		/// <summary>
		/// The busy flag is released as soon as the response arrives, whatever its outcome.
		/// </summary>
		private void ProcessFriendsRequest ( int eventId, List<string> friends ) {
			
			if ( _isRequestBeingProcessed ) {
				return;
			}
			
			_isRequestBeingProcessed = true;
			
			var request = new ThriftProtocol.GetFBLeadersRequest();
			request.EventId = eventId;
			request.Friends = friends;

			Singleton<SessionManager>.Instance.GetFBLeaderBoardEntries(request, (err, response) => {
				_isRequestBeingProcessed = false;
				
				if(err == null) {
					_playerLeaderboardRankNumber = -1;
					// If several entries share the player's nickname, the last one enumerated
					// wins; no match leaves -1.
					foreach ( var entry in response.LeaderboardEntries.Values ) {
						if ( entry.Nickname == CurrentPlayerName ) {
							_playerLeaderboardRankNumber = entry.Rank;
						}
					}
					
					_currentLeaderboardsEntries = response.LeaderboardEntries;
					
					// The tier keeps its previous value unless the player was found and a tier
					// covers that rank.
					if ( _playerLeaderboardRankNumber != -1 && Singleton<DataModelManager>.Instance.DataModel.TierForRank(_playerLeaderboardRankNumber, request.EventId) != null ) {
						_tier = Singleton<DataModelManager>.Instance.DataModel.TierForRank(_playerLeaderboardRankNumber, request.EventId);
					}
					InitFriendData( _currentLeaderboardsEntries );
					
					LoadLeaderboardEntries( _scrollView.Items ); // Forcing a reload, since scroll view does not really get updated.
				}
				else {
					Debug.LogError( "LeaderBoardDetailViewController: ProcessFriendsRequest: " + err );
				}
			});
		}
        
		/// <summary>
		/// While any request is outstanding no new request is sent, whatever its range.
		/// </summary>
		private void ProcessRequestRange (Range range)
        {
			
			if ( _isRequestBeingProcessed && _requestBeingProcessed.Equals( range ) ) {
				return;
			}
			
			if ( !_isRequestBeingProcessed ) {
				
				_isRequestBeingProcessed = true;
				_requestBeingProcessed = range;

				var request = new ThriftProtocol.GetRangeRequest();
				request.EventId = _tier.EventId;
				request.MinRank = range.min;
				request.MaxRank = range.max;
				
				Singleton<SessionManager>.Instance.GetRangeOfLeaderBoardEntries(request, (err, response) => {
					if ( this == null ) {
						// Crap ... view got destroyed before the response came back.
						return;
					}
					
					if(err == null) {

						// Stored before clamping; the arrow handlers use it to snap back from past
						// the end.
						_totalEntriesOnLastCall = response.TotalEntries;

						// Asking for 481..501 with 490 total entries shows 481..490.
						range.max = Math.Min( range.max, response.TotalEntries );

						_playerLeaderboardRankNumber = -1;
						_scrollView.MaxItemId = FindMaxRankFromLeaderboardEntries( response.LeaderboardEntries );

						_currentLeaderboardsEntries = response.LeaderboardEntries;

						InitData( range, range.min );
						LoadLeaderboardEntries( _scrollView.Items ); // Forcing a reload, since scroll view does not really get updated.
					}
					else {
						Debug.LogError( "LeaderBoardDetailViewController: ProcessRequest: " + err );
					}

					_isRequestBeingProcessed = false;
					_requestBeingProcessed = new Range();
				});
			}
		}
		#endregion
        
		/// <summary>
		/// Rows whose id is not a key of the stored entries are left as they are; highlights are
		/// cleared and reapplied after each fill.
		/// </summary>
		private void LoadLeaderboardEntries ( List<PerpetualScrollViewItem> scrollItems ) {

			if ( _currentLeaderboardsEntries == null ) {
				// Pre-intialize.
				return;
			}

            foreach (var i in scrollItems)
            {
                RankListItem rankListItem = (RankListItem) i;
                if (_currentLeaderboardsEntries.ContainsKey(i.Id))
                {
                    rankListItem.LoadLeaderboardEntry(_currentLeaderboardsEntries[i.Id]);
                }
            }
            
			HighlightRankListItems( false );
			HighlighPlayerLeaderboardEntry();
		}

		/// <summary>
		/// Largest Rank among entries, or int.MinValue when entries is empty.
		/// </summary>
		private int FindMaxRankFromLeaderboardEntries( Dictionary<int, ThriftProtocol.LeaderboardEntry> entries ) {
			var min = int.MinValue;
			foreach ( var entry in entries.Values ) {
				if ( entry.Rank > min ) {
					min = entry.Rank;
				}
			}
			return min;
		}

		/// <summary>
		/// Smallest Rank among entries, or int.MaxValue when entries is empty.
		/// </summary>
		private int FindMinRankFromLeaderboardEntries( Dictionary<int, ThriftProtocol.LeaderboardEntry> entries ) {
			var max = int.MaxValue;
			foreach ( var entry in entries.Values ) {
				if ( entry.Rank < max ) {
					max = entry.Rank;
				}
			}
			
			return max;
		}
		
		#region EVENT HANDLERS
		/// <summary>
		/// From start 41, offset = 10001 - 1 = 10000, so the next window starts at 10041. If that
		/// passes the last known total, the offset instead lands the start on the total.
		/// </summary>
		public void OnFastRight () {
			int offset = FAST_BUTTON_SKIP+1 - _currentStartRank % 20;
			
			if ( _totalEntriesOnLastCall > 0 && _totalEntriesOnLastCall < _currentStartRank + offset ) { // We need to snap back.
				offset = _totalEntriesOnLastCall - _currentStartRank;
			}
			
			MoveTierViewRange( offset );
		}

		/// <summary>
		/// Mirror of OnFastRight with a negative offset; MoveTierViewRange then keeps the start at
		/// least 1.
		/// </summary>
		public void OnFastLeft () {
			int offset = - (FAST_BUTTON_SKIP+1 - _currentStartRank % 20);
			if ( _totalEntriesOnLastCall > 0 && _totalEntriesOnLastCall < _currentStartRank + offset ) { // We need to snap back.
				offset = _totalEntriesOnLastCall - _currentStartRank;
			}
			
			MoveTierViewRange( offset );
		}

		/// <summary>
		/// From start 41, offset = 21 - 1 = 20, giving 61. When that start falls inside or beyond
		/// the next tier it jumps to that tier's MinRank; a start past the total entries snaps to
		/// the total.
		/// </summary>
		public void OnRight () {

			var nextTier = GetNextTier( _tier );

			int offset = 21 - _currentStartRank % 20;
			int start = _currentStartRank + offset;

			if ( nextTier != null ) {
				if ( (start > nextTier.MaxRank) || (start >= nextTier.MinRank && start <= nextTier.MaxRank )) {
					offset = nextTier.MinRank - _currentStartRank;
					start = _currentStartRank + offset;
				}
			}

			if ( _totalEntriesOnLastCall > 0 && _totalEntriesOnLastCall < start ) { // We need to snap back.
				offset = _totalEntriesOnLastCall - _currentStartRank;
			}
			
			MoveTierViewRange( offset );
		}

		/// <summary>
		/// From start 61, offset = -(21 - 1) = -20, giving 41. A start below the previous tier's
		/// MinRank is moved up to that MinRank.
		/// </summary>
		public void OnLeft () {
			
			var prevTier = GetPrevTier( _tier );

			int offset = -(21 - _currentStartRank % 20);
			int start = _currentStartRank + offset;
			if ( prevTier != null && start < prevTier.MinRank ) {
				offset = prevTier.MinRank - _currentStartRank;
				start = _currentStartRank + offset;
			}
			
			if ( _totalEntriesOnLastCall > 0 && _totalEntriesOnLastCall < start ) { // We need to snap back.
				offset = _totalEntriesOnLastCall - _currentStartRank;
			}
			
			MoveTierViewRange( offset );
		}

		/// <summary>
		/// Reloads from the shifted start, clamped to rank 1, within the current tier's event.
		/// </summary>
		private void MoveTierViewRange ( int offset ) {
			if ( _isRequestBeingProcessed ) {
				return;
			}
			
			InitializeForRankNumber( Mathf.Max( 1, _currentStartRank + offset ), _tier.EventId );
		}
		
		/// <summary>
		/// Finds the tier in the event's list with the same MinRank and returns the one after it;
		/// null when it is last or not found.
		/// </summary>
		private ThriftDataModel.LeaderboardTier GetNextTier ( ThriftDataModel.LeaderboardTier tier ) {
			var tiers = Singleton<DataModelManager>.Instance.DataModel.LeaderboardTiersList( tier.EventId );
			
			for ( int i = 0; i < tiers.Length; ++i ) {
				if ( tiers[i].MinRank == tier.MinRank && i < tiers.Length-1 ) {
					return tiers[i+1];
				}
			}
			
			return null;
		}

		/// <summary>
		/// Same lookup scanning backwards, returning the preceding tier, or null when it is first
		/// or not found.
		/// </summary>
		private ThriftDataModel.LeaderboardTier GetPrevTier ( ThriftDataModel.LeaderboardTier tier ) {
			var tiers = Singleton<DataModelManager>.Instance.DataModel.LeaderboardTiersList( tier.EventId );

			for ( int i = tiers.Length-1; i >= 0; --i ) {
				if ( tiers[i].MinRank == tier.MinRank && i > 0 ) {
					return tiers[i-1];
				}
			}
			
			return null;
		}
		#endregion
}
