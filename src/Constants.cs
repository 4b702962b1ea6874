/*
 * Holds fixed game values, the key strings used for saved preferences, and physics layer indices
 * with their bit masks. Nested Layers resolves each index by name from the project's layer
 * settings when that class is first used. LayerMasks shifts 1 by those indices, so reading any
 * LayerMasks field first initializes Layers.
 */
using UnityEngine;

/// <summary>
/// Wofsharp constants.
/// constant values unique to the game go in TFConstants.
/// </summary>
public class Constants
{
	// Lane width
	public const float laneWidth = 10f;
	// Max altitude for heli
	public const float maxAltitude = 20f;
	// Minimum interval for physics calculation
	public const float defaultPhysicsTick = 0.02f;
	// Minimum interval for camera calculation
	public const float defaultCameraTick = 0.004f;
	// Length of obstacles
	public const float obstacleLength = 30f;
	// Chances of obstacle flipping
	public const int obstacleFlipChance = 40;
	// Tutorial Mission Id
	public const int tutMissionId = 9999;
	// rate us after mission id
	public const int rateAfterMissionId = 1010;
	// max inventory size
	public const int inventoryLimit = 50;
	// asc item id
	public const int ascItemId = 0;
	// max leaderboard entries per request
	public const int leaderboardEntryRequestCap = 20;
	// average mission cost
	public const int averageMissionCost = 10;
	// item names
	public const string energonBoostName = "energonBoostInf";
	public const string energonName = "energon";
	public const string energonRechargeName = "energonFull";
	/// <summary>
	/// The stored value is "credits", not the field name; callers get the literal as written.
	/// </summary>
	public const string goldName = "credits";
	// store item ids
	public const int storeEnergonFullItemId = 1;
	/// <summary>
	/// Store item ids sit in a separate number space from goldId and energonShardsSetId below.
	/// </summary>
	public const int storeReviveItemId = 2;
	// gold id
	public const int goldId = 103;
	// energon shards set id
	public const int energonShardsSetId = 3;
	// rarity value
	public class RarityValues
	{
		/// <summary>
		/// These are static readonly rather than const, so they cannot serve as switch case labels
		/// or attribute arguments; they rise by one from Common 1 to Legendary 5.
		/// </summary>
		public static readonly int Common = 1;
		public static readonly int UnCommon = 2;
		public static readonly int Rare = 3;
		public static readonly int Epic = 4;
		public static readonly int Legendary = 5;
	}
	// PlayerPrefKeys
	public class PlayerPrefKeys
	{
		/// <summary>
		/// Each value is the key PlayerPrefs stores data under; changing a value leaves data saved
		/// under the old key unreachable.
		/// </summary>
		public static readonly string CurrentCharacter = "CurrentCharacter";
		public static readonly string MissionComplete = "MissionComplete";
		public static readonly string LastMapVisited = "LastMapVisited";
		public static readonly string MissionSelectLastMapSeen = "MissionSelectLastMapSeen";
		public static readonly string MusicVolume = "MusicVolume";
		public static readonly string SfxVolume = "SfxVolume";
		public static readonly string LastGearSortUsed = "LastGearSortUsed";
		public static readonly string LastGearOrderUsed = "LastGearOrderUsed";
		public static readonly string ItemHelpCallout = "ItemHelpCallout";
		public static readonly string NewsVersion = "NewsVersion";
		public static readonly string PushNotification = "PushNotification";
		public static readonly string RateUsPopupShown = "RateUsPopupShown";
		/// <summary>
		/// The key is the literal as written, not the field name; LocalNotifier saves and reads
		/// scheduled notification ids under it, so editing it loses ids already saved.
		/// </summary>
		public static readonly string ScheduledNotifications = "ScheduledNotificaonts";
    	public static readonly string ViewedCinematic = "ViewedCinematic";
		/// <summary>
		/// The stored key is "ViewedEvent", which differs from the field name.
		/// </summary>
		public static readonly string ViewedMissionEvent = "ViewedEvent";
		public static readonly string ViewedGachaOffer = "ViewedGachaOffer";
		public static readonly string LastEventSummaryEventId = "LastEventSummaryEventId";
		public static readonly string LastGachaRemindTime = "LastGachaRemindTime";
		/// <summary>
		/// Same value as the field name; keys must stay distinct or two settings would overwrite
		/// each other.
		/// </summary>
		public static readonly string MissionEnd = "MissionEnd";
	}
	// Layers
	public class Layers
	{
		// Ground
		public static readonly int Ground = LayerMask.NameToLayer("Ground");
		// Obstacle
		public static readonly int Obstacle = LayerMask.NameToLayer("Obstacle");
		/// <summary>
		/// NameToLayer returns -1 when the name is not defined in the project's layer settings.
		/// </summary>
		public static readonly int ObstacleAmbient = LayerMask.NameToLayer("ObstacleAmbient");
		public static readonly int ObstacleTumble = LayerMask.NameToLayer("ObstacleTumble");
		// Wall
		public static readonly int Wall = LayerMask.NameToLayer("Wall");
		// Player
		public static readonly int Player = LayerMask.NameToLayer("Player");
		/// <summary>
		/// Indices come from the project at first use, so renaming a layer there changes or breaks
		/// these values without a compile error.
		/// </summary>
		public static readonly int PlayerProjectile = LayerMask.NameToLayer("PlayerProjectile");
		// Enemy
		public static readonly int Enemy = LayerMask.NameToLayer("Enemy");
		public static readonly int EnemyProjectile = LayerMask.NameToLayer("EnemyProjectile");
		/// <summary>
		/// Read once; edits to layer names at runtime are not seen here.
		/// </summary>
		public static readonly int EnemyNoWalls = LayerMask.NameToLayer("EnemyNoWalls");
		// Item
		public static readonly int Collectible = LayerMask.NameToLayer("Collectible");
		// 3DHud
		public static readonly int _3DHud = LayerMask.NameToLayer("3DHud");
		// Hud
		public static readonly int HUD = LayerMask.NameToLayer("HUD");
	}
	// LayerMasks
	public class LayerMasks
	{
		// Ground
		public static readonly int Ground = 1 << Layers.Ground;
		// Obstacles
		public static readonly int Obstacle = 1 << Layers.Obstacle;
		/// <summary>
		/// Each mask is 1 shifted left by the layer index; layer 8 gives 256. Masks can be OR'd
		/// together to test several layers in one query.
		/// </summary>
		public static readonly int ObstacleAmbient = 1 << Layers.ObstacleAmbient;
		/// <summary>
		/// C# uses only the low five bits of an int shift count, so an undefined layer (-1) gives 1
		/// &lt;&lt; 31, which is int.MinValue.
		/// </summary>
		public static readonly int ObstacleTumble = 1 << Layers.ObstacleTumble;
		// Walls
		public static readonly int Wall = 1 << Layers.Wall;
		// Player
		public static readonly int Player = 1 << Layers.Player;
		/// <summary>
		/// Depends on Layers.PlayerProjectile being initialized first, which the static field
		/// access guarantees.
		/// </summary>
		public static readonly int PlayerProjectile = 1 << Layers.PlayerProjectile;
		// Enemies
		public static readonly int Enemy = 1 << Layers.Enemy;
		public static readonly int EnemyProjectile = 1 << Layers.EnemyProjectile;
		/// <summary>
		/// Separate mask from Enemy, so a query for Enemy does not include these objects.
		/// </summary>
		public static readonly int EnemyNoWalls = 1 << Layers.EnemyNoWalls;
		// Items
		public static readonly int Collectible = 1 << Layers.Collectible;
		// 3D Hud
		public static readonly int _3DHud = 1 << Layers._3DHud;
		// HUD
		public static readonly int HUD = 1 << Layers.HUD;
	}
}
