/*
 * Shows the current player's nickname and profile picture on the You button. Initialize takes the
 * entry's ProfilePicUrl and downloads it in a coroutine; SetTexture cancels any running request
 * and coroutine first, so only the newest picture can land, and a failed download keeps the
 * current image. The downloaded texture is destroyed before the next download and on destroy.
 */
using System.Collections;
using UnityEngine;

public class LeaderboardYouButton : MonoBehaviour {
		
		[SerializeField]private UITexture _userThumbnailTexture;
		[SerializeField]private UILabel _nameLabel;
		[SerializeField]private Texture2D _defaultIcon;

		private Texture2D _texture;
		private ThriftProtocol.LeaderboardEntry _leaderBoardEntry;
		private WWW www;
		
		public void SetDefaults () {
			// Restores the inspector-assigned placeholder and clears the name.
			_userThumbnailTexture.mainTexture = _defaultIcon;
			_nameLabel.text = string.Empty;
		}
		
		public void Initialize ( ThriftProtocol.LeaderboardEntry entry ) {
			_leaderBoardEntry = entry;
			_nameLabel.text = _leaderBoardEntry.Nickname;
			SetTexture ( entry.ProfilePicUrl );
		}
		
		private void SetTexture ( string url ) {
			CancelWWW ();
			StopAllCoroutines();
			StartCoroutine ( DownloadTexture( url ) );
		}
		
		public IEnumerator DownloadTexture ( string url ) {
			DestroyTexture ();
			www = new WWW( url );
			yield return www;
			_texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
			
			if ( _texture != null ) {
				_userThumbnailTexture.mainTexture = _texture;
			}
			CancelWWW();
		}
		
		private void DestroyTexture () {
			if ( _texture != null ) {
				Destroy( _texture );
			}
		}
		
		private void CancelWWW () {
			if ( www != null && !www.isDone ) {
				www.Dispose();
				www = null;
			}
		}
		
		private void OnDestroy () {
			DestroyTexture ();
		}
}
