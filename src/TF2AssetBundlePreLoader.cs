/*
 * PreloadOwnedAssets runs six Stage coroutines one after another under a single analytics task.
 * Each stage gets its ids from a lambda, resolved inside BundleIds, and requests them all at once.
 * It then counts the callbacks down before moving status forward. Once the stages end,
 * BackgroundDownloads runs on its own, gated by lockBackgroundDownloadsLazy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ThriftDataModel;

/// <summary>
/// After login, fetches the bundles of what the player owns, stage by stage (characters, melee,
/// ranged, tech, the characters' default gear, the current mission's map), so the first screens
/// find them. A stage whose bundles fail still ends, so startup always finishes. The other bundles
/// of the data model follow in the background once lockBackgroundDownloadsLazy is released (at the
/// end of the first mission).
/// </summary>
public class TF2AssetBundlePreLoader : Singleton<TF2AssetBundlePreLoader>
{
	/// <summary>
	/// Member order matters: IsAssetPreLoaded compares with &gt;=, so reaching a later stage
	/// implies every earlier one.
	/// </summary>
	public enum TF2AssetPreLoadStatus
	{
		NotStarted,
		Started,
		DoneCharacters,
		DoneMelee,
		DoneRanged,
		DoneTech,
		DoneDefaultGear,
		DoneMission
	}

	/// <summary>
	/// Starts true, so nothing downloads in the background until other code sets it false.
	/// </summary>
	public bool lockBackgroundDownloadsLazy = true;

	TF2AssetPreLoadStatus status = TF2AssetPreLoadStatus.NotStarted;

	public bool IsAssetPreLoaded(TF2AssetPreLoadStatus wanted)
	{
		return status >= wanted;
	}

	public IEnumerator PreloadOwnedAssets()
	{
		status = TF2AssetPreLoadStatus.Started;
		Log.Info("TF2AssetBundlePreLoader: {0}", status);
		DataModel dm = Singleton<DataModelManager>.Instance.DataModel;
		ThriftProtocol.UserProfile profile = Singleton<UserProfileManager>.Instance.UserProfile;
		// With a null profile, newUser is false and the stage lambdas throw on profile; BundleIds
		// turns each into an empty stage.
		bool newUser = profile != null && profile.IsNewUser();
		string task = Singleton<TF2Analytics>.Instance.LoadStarted(TF2Analytics.LoadType.LoadingScreen, newUser);

		yield return StartCoroutine(Stage(task, TF2Analytics.LoadSubtype.Characters, TF2AssetPreLoadStatus.DoneCharacters,
			() => profile.Inventory.CharacterMap.Values.Select(c => dm.GetPortraitBundleId(dm.CharacterDefinitionForId(c.DefinitionId)))));
		yield return StartCoroutine(Stage(task, TF2Analytics.LoadSubtype.MeleeWeapons, TF2AssetPreLoadStatus.DoneMelee,
			() => profile.Inventory.MeleeWeaponMap.Values.Select(w => dm.GetMeleeWeaponBundleId(dm.MeleeWeaponDefinitionForId(w.DefinitionId)))));
		yield return StartCoroutine(Stage(task, TF2Analytics.LoadSubtype.RangedWeapons, TF2AssetPreLoadStatus.DoneRanged,
			() => profile.Inventory.RangedWeaponMap.Values.Select(w => dm.GetRangedWeaponBundleId(dm.RangedWeaponDefinitionForId(w.DefinitionId)))));
		yield return StartCoroutine(Stage(task, TF2Analytics.LoadSubtype.Tech, TF2AssetPreLoadStatus.DoneTech,
			() => profile.Inventory.ArmorMap.Values.Select(a => dm.GetArmorBundleId(dm.ArmorDefinitionForId(a.DefinitionId)))));
		// Each owned character adds three ids, its default melee, ranged and armor bundles.
		// Distinct removes repeats only within this stage, not ids already fetched by earlier
		// stages.
		yield return StartCoroutine(Stage(task, TF2Analytics.LoadSubtype.DefaultGear, TF2AssetPreLoadStatus.DoneDefaultGear,
			() => profile.Inventory.CharacterMap.Values.Select(c => dm.CharacterDefinitionForId(c.DefinitionId)).SelectMany(d => new int[] {
				dm.GetMeleeWeaponBundleId(dm.MeleeWeaponDefinitionForId(d.DefaultMeleeId)),
				dm.GetRangedWeaponBundleId(dm.RangedWeaponDefinitionForId(d.DefaultRangedId)),
				dm.GetArmorBundleId(dm.ArmorDefinitionForId(d.DefaultArmorId)) })));
		yield return StartCoroutine(Stage(task, TF2Analytics.LoadSubtype.MissionMap, TF2AssetPreLoadStatus.DoneMission,
			() => new int[] { dm.GetMapBundleId(CurrentMap(dm, profile)) }));

		Singleton<TF2Analytics>.Instance.LoadEnded(task, newUser);
		// Started but not yielded, so PreloadOwnedAssets finishes while the background queue keeps
		// running.
		StartCoroutine(BackgroundDownloads(task, dm));
	}

	IEnumerator Stage(string task, TF2Analytics.LoadSubtype subtype, TF2AssetPreLoadStatus done, Func<IEnumerable<int>> bundleIds)
	{
		string subtask = Singleton<TF2Analytics>.Instance.LoadSubtaskStarted(task, subtype);
		List<int> ids = BundleIds(bundleIds);
		// Each callback decrements the count whatever err holds, so a failed bundle still counts
		// as finished. With no ids the wait loop passes at once.
		int waiting = ids.Count;
		foreach (int id in ids) {
			Singleton<AssetBundleManager>.Instance.GetAssetBundle(id, (err, bundle, unused) => waiting--);
		}
		while (waiting > 0) {
			yield return null;
		}
		Singleton<TF2Analytics>.Instance.LoadSubtaskEnded(task, subtask);
		// Set only after every request of the stage has answered, so IsAssetPreLoaded(done) never
		// turns true early.
		status = done;
		Log.Info("TF2AssetBundlePreLoader: {0} ({1} bundles)", status, ids.Count);
	}

	IEnumerator BackgroundDownloads(string task, DataModel dm)
	{
		// Covers every definition in the data model, owned or not; ids fetched during the stages
		// are not excluded.
		List<int> ids = BundleIds(() => dm.Characters.Values.Select(c => dm.GetPortraitBundleId(c))
			.Concat(dm.WeaponsMelee.Values.Select(w => dm.GetMeleeWeaponBundleId(w)))
			.Concat(dm.WeaponsRanged.Values.Select(w => dm.GetRangedWeaponBundleId(w)))
			.Concat(dm.Armor.Values.Select(a => dm.GetArmorBundleId(a)))
			.Concat(dm.Maps.Values.Select(m => dm.GetMapBundleId(m))));
		string subtask = null;
		foreach (int id in ids) {
			// Checked before each id, so setting the lock back to true pauses the queue before the
			// next bundle.
			while (lockBackgroundDownloadsLazy) {
				yield return null;
			}
			// The subtask opens only when the first download starts, so an empty list or a lock
			// never released reports no background subtask.
			if (subtask == null) {
				subtask = Singleton<TF2Analytics>.Instance.LoadSubtaskStarted(task, TF2Analytics.LoadSubtype.QueueBackground);
			}
			bool done = false;
			// Requests go one at a time: the next waits for this callback, whether it failed or
			// not.
			Singleton<AssetBundleManager>.Instance.GetAssetBundle(id, (err, bundle, unused) => done = true);
			while (!done) {
				yield return null;
			}
			Singleton<TF2Analytics>.Instance.LoadSubtaskInProgress(task, subtask);
		}
		if (subtask != null) {
			Singleton<TF2Analytics>.Instance.LoadSubtaskEnded(task, subtask);
		}
	}

	/// <summary>
	/// The map of the last mission finished, or the first map for a new player.
	/// </summary>
	static Map CurrentMap(DataModel dm, ThriftProtocol.UserProfile profile)
	{
		int missionId = profile.LastCompletedMissionId;
		// A negative id means no mission is finished yet. First throws on an empty map table, and
		// BundleIds turns that into an empty mission stage.
		if (missionId >= 0) {
			return dm.Maps[dm.MissionDefinitionForId(missionId).MapId];
		}
		return dm.Maps.Values.OrderBy(m => m.Order).First();
	}

	/// <summary>
	/// A missing profile, data model or definition leaves the stage empty instead of stopping startup.
	/// </summary>
	static List<int> BundleIds(Func<IEnumerable<int>> bundleIds)
	{
		try {
			// ToList runs the lazy query inside the try, so lambda exceptions are caught. Ids of
			// zero or below are dropped and repeats merged; for example, {4, 0, 4, 7} becomes {4,
			// 7}.
			return bundleIds().Where(id => id > 0).Distinct().ToList();
		} catch (Exception e) {
			Log.Warning("TF2AssetBundlePreLoader: skipping a stage: " + e.Message);
			return new List<int>();
		}
	}
}
