/*
 * Shows a friends-leaderboard button whose background sprite switches with highlight state and
 * whose icon is a texture downloaded with WWW in a coroutine. SetDefaults and Initialize each
 * start a download of a fixed image. A finished download replaces the icon only when it succeeded,
 * and the held texture is destroyed on the next download or with the component.
 */
using System.Collections;
using UnityEngine;
using Facebook.MiniJSON;

public class LeaderboardFriendButton : MonoBehaviour {

	private const string HighlightedSpriteName = "LeaderBoard_Tier_Selected";
	private const string NormalSpriteName = "LeaderBoard_Tier_Unselected";
	
	[SerializeField]private UISprite _backgroundSprite;
	[SerializeField]private UITexture _iconTexture;

	private Texture2D _texture;
	private WWW www;

	public void SetDefaults () {
		StartCoroutine ( DownloadTexture("http://www.indianapolismotorspeedway.com/var/assets_content/Facebook_Transparent.png") );
	}

	public void Initialize () {
		StartCoroutine ( DownloadTexture("http://www.anagennisibook.gr/images/fblogo.png") );
	}

	public void Highlight ( bool isHighlight ) {
		_backgroundSprite.spriteName = isHighlight ? HighlightedSpriteName : NormalSpriteName;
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
			_iconTexture.mainTexture = _texture;
		}
		// Only disposes a request that has not finished; a completed one stays referenced.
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
