/*
 * Shows one leaderboard row inside the perpetual scroll view. Setting Id, which happens whenever
 * the row is recycled, writes the rank and clears the rest through SetDefaults.
 * LoadLeaderboardEntry then fills in the name, level, points, character portrait and profile
 * picture. The picture is downloaded by a coroutine and stored in a static cache shared by every
 * row and keyed by URL, so a URL that loaded once is not fetched again until ClearCache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ThriftProtocol;

public class RankListItem : PerpetualScrollViewItem
{
	private const string HighlightedSpriteName = "LeaderBoard_List_Selected";
	private const string NormalSpriteName = "LeaderBoard_List_Unselected";
		
	[SerializeField] private UISprite _backgroundSprite;
	[SerializeField] private UILabel _rankLabel;
	[SerializeField] private UILabel _userNameLabel;
	[SerializeField] private UILabel _userLevelLabel;
	[SerializeField] private UILabel _totalPointsLabel;
	[SerializeField] private UITexture _userThumbnailTexture;
	[SerializeField] private UITexture _maxLevelCharacterTexture;
	[SerializeField] private ItemIcon _maxLevelCharacterItemIcon;

	//Used for Image downloading
	private Texture2D _texture;
	private WWW www;
	
	//keep our eyes on the ball on what got loaded last, in case the user has scrolled away and let a pending download into this prefab instance
	//invalid whenever OnIdChanged is called/when prefab gets recycled.
	private string _loadedUserThumbnailUrl;
	private string _loadedMaxLevelCharacterAsset;
	
	//used as a fast cache for images loaded off mobile,
	//since they are completely reusable, we never have to download from the web
	private static Dictionary<string, Texture2D> _cache = new Dictionary<string, Texture2D>();
	
	public LeaderboardEntry LeaderboardEntry { get; private set; }
	
	public override void OnIdChanged()
	{
		_rankLabel.text = Id.ToString() + '.';
		
		SetDefaults();
	}
	
	public void LoadLeaderboardEntry(LeaderboardEntry entry)
	{
		// This is a reference comparison, so handing in the same entry again does nothing.
		// SetDefaults nulls the entry, so a recycled row always reloads.
		if(LeaderboardEntry != entry)
		{
			LeaderboardEntry = entry;
			
			_userNameLabel.text = entry.Nickname;
			_userLevelLabel.text = "LVL." + entry.CharacterLevel.ToString();
			_totalPointsLabel.text = entry.Points.ToString();
			
			SetUserThumbnailTexture(entry.ProfilePicUrl);
			SetMaxLevelCharacterTextre(entry.MaxLevelCharacterId);
		}
	}
	
	public void SetDefaults()
	{
		LeaderboardEntry = null;
		
		_userNameLabel.text = string.Empty;
		_userLevelLabel.text = string.Empty;
		_totalPointsLabel.text = string.Empty;
		
		_userThumbnailTexture.mainTexture = null;
		_maxLevelCharacterTexture.mainTexture = null;
		
		// The empty markers make the next SetUserThumbnailTexture or SetMaxLevelCharacterTextre
		// call treat any non-empty URL or portrait as new.
		_loadedUserThumbnailUrl = string.Empty;
		_loadedMaxLevelCharacterAsset = string.Empty;
	}
	
	public void Highlight(bool isHighlight)
	{
		_backgroundSprite.spriteName = isHighlight ? HighlightedSpriteName : NormalSpriteName;
	}	

	private void SetUserThumbnailTexture(string url)
	{
		if(_loadedUserThumbnailUrl != url)
		{
			_loadedUserThumbnailUrl = url;
			// Stopping running coroutines and disposing an unfinished request keeps an earlier
			// URL's download from landing in this row after it has switched entries.
			StopAllCoroutines();
			CancelWWW();
			StartCoroutine(this.DownloadTexture(url));
		}
    }
	
	//also being lazy, no cache here yet
	private void SetMaxLevelCharacterTextre(int characterId)
	{
		var character = DataModelManager.Instance.DataModel.Characters[characterId];
		
		if(_loadedMaxLevelCharacterAsset != character.Portrait)
		{
			_loadedMaxLevelCharacterAsset = character.Portrait;
			_maxLevelCharacterItemIcon.setIcon(character.Portrait, DataModelManager.Instance.DataModel.GetPortraitBundleId(character));
		}
	}		
	
	IEnumerator DownloadTexture(string url)
	{
		// An empty URL leaves the thumbnail blank. A cache hit assigns the texture at once,
		// without any request.
		if(!string.IsNullOrEmpty(url) && !AssignTextureFromCache(url))
		{
			www = new WWW(url);
			
			yield return www;
			
			// A failed request yields no texture, so nothing is shown or cached, and a later call
			// for the same URL downloads it again.
			_texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
			
			if(_texture != null)
			{
				_userThumbnailTexture.mainTexture = _texture;
				
				CacheTexture(url, _texture);
			}
			
			CancelWWW();
		}
	}
	
	void CancelWWW()
	{
		if(www != null && !www.isDone)
		{
			www.Dispose();
			www = null;
		}
	}
	
	private bool AssignTextureFromCache(string key)
	{
		Texture2D tex = null;
		if(GetTextureFromCache(key, out tex))
		{
			_texture = tex;
			if(_texture != null)
			{
				_userThumbnailTexture.mainTexture = _texture;
			}
			return true;	
		}
		
		return false;
	}
	
	#region texture cache part of this class
	
	private static void CacheTexture(string key, Texture2D tex)
	{
		// The first texture stored for a key is kept. Null textures and empty keys are never
		// stored.
		if(!string.IsNullOrEmpty(key) && tex != null && !_cache.ContainsKey(key))
		{
			_cache.Add(key, tex);
		}
	}
	
	//never called in current logic
	private static void RemoveTextureFromCache(string key)
	{
		if(!string.IsNullOrEmpty(key) && _cache.ContainsKey(key))
		{
			_cache.Remove(key);
		}
	}
	
	private static bool GetTextureFromCache(string key, out Texture2D tex)
	{
		tex = null;
		if(!string.IsNullOrEmpty(key) && _cache != null && _cache.ContainsKey(key))
		{
			tex = _cache[key];
			return true;
		}
		
		return false;
	}
	
	public static void ClearCache()
	{
		if(_cache != null && _cache.Count > 0)
		{
			foreach(Texture2D texture in _cache.Values)
			{
				// This destroys the texture objects themselves, not only the dictionary entries,
				// so every URL has to be downloaded again afterwards.
				Destroy(texture);
			}
			
			_cache.Clear();
		}
	}

	#endregion
}
