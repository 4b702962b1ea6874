/*
 * Checks the Thrift data model: a model written with the compact protocol reads back to the same
 * bytes, its lookups find entries by id or name, and its tables answer by XP, rank, points and
 * gear mods. It also checks that the model picks the event whose dates hold now. SmallModel builds
 * a new fixed model on each call, so a test that changes it, such as removing an event, touches no
 * other test. Event dates are set relative to the current UTC time, so the past, running and
 * future events keep those roles whenever the tests run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;
using ThriftDataModel;
using ThriftProtocol;
using Xunit;
using Character = ThriftDataModel.Character;

// The running event reads the server clock, which other tests set.
[Collection("Engine")]
public class DataModelTests
{
	/// <summary>
	/// Writes the value with the compact protocol into a memory stream. The transport gets no input
	/// stream because it only writes, and ToArray returns every byte written.
	/// </summary>
	private static byte[] Encode(TAbstractBase value)
	{
		var stream = new MemoryStream();
		value.Write(new TCompactProtocol(new TStreamTransport(null, stream)));
		return stream.ToArray();
	}

	/// <summary>
	/// Reads a whole DataModel from the bytes. The transport gets no output stream because it only
	/// reads.
	/// </summary>
	private static DataModel Decode(byte[] bytes)
	{
		var model = new DataModel();
		model.Read(new TCompactProtocol(new TStreamTransport(new MemoryStream(bytes), null)));
		return model;
	}

	/// <summary>
	/// A UTC time the given number of days from now, as text in the year-month-day
	/// hour-minute-second pattern the events carry; -1.5 gives a day and a half ago.
	/// </summary>
	private static string Date(double days)
	{
		return DateTime.UtcNow.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss");
	}

	/// <summary>
	/// An event whose window runs from startDays to endDays around now; Event(2, -1, 1) spans from
	/// a day ago to a day ahead, so it is running.
	/// </summary>
	private static EventMaster Event(int id, double startDays, double endDays)
	{
		return new EventMaster { EventId = id, StartDate = Date(startDays), EndDate = Date(endDays) };
	}

	/// <summary>
	/// Event 1 has ended, event 2 is running and event 3 has not begun. Event 2's tiers are stored
	/// with 8 before 7 so that the sorted list can be checked. The XP thresholds 0, 100 and 250
	/// mark levels 1 to 3. Gear mod 2 belongs to event 2, and group 3 lists id 11, which has no
	/// character entry.
	/// </summary>
	private static DataModel SmallModel()
	{
		return new DataModel {
			Version = 7,
			Config = new Config(3, "http://bundles", "1.0", "1.0") { BlueSpark = 5 },
			Items = new Dictionary<int, Item> {
				{ 1, new Item { Id = 1, Name = "energon", ProductType = ItemType.Currency, MaxValue = 10, RechargeRate = 300, BundleId = 4 } },
				{ 2, new Item { Id = 2, Name = "credits", ProductType = ItemType.Currency } },
			},
			Characters = new Dictionary<int, Character> {
				{ 10, new Character { CharacterId = 10, CharacterName = "Scout", Luck = 0.25, AltMeleeAttackEnabled = true } },
			},
			CharacterGroupMaster = new Dictionary<int, CharacterGroupMaster> {
				{ 3, new CharacterGroupMaster { GroupName = "Fast", CharacterIds = new List<int> { 10, 11 } } },
			},
			CharacterLevelEvolution = new Dictionary<int, List<CharacterLevelEvolution>> {
				{ 10, new List<CharacterLevelEvolution> { new CharacterLevelEvolution { EvolutionCount = 1, RequiredLevel = 5 } } },
			},
			CharacterXP = new List<CharacterXP> {
				new CharacterXP { CumulativeXP = 0 }, new CharacterXP { CumulativeXP = 100 }, new CharacterXP { CumulativeXP = 250 },
			},
			GearMods = new Dictionary<int, GearMod> {
				{ 1, new GearMod { Type = "luck", Amount = 0.5 } },
				{ 2, new GearMod { Type = "eventPoints", EventId = 2, Amount = 0.25 } },
			},
			Armor = new Dictionary<int, ThriftDataModel.Armor> {
				{ 20, new ThriftDataModel.Armor { Name = "Plate", GearMod1 = 1, GearMod2 = 2 } },
			},
			Missions = new Dictionary<int, ThriftDataModel.Mission> {
				{ 100, new ThriftDataModel.Mission { MissionId = 100, MapId = 1, ObjectiveId1 = 1, ObjectiveId2 = 2, IsContributingToMapReward = true, IsBoss = true } },
			},
			EventMaster = new Dictionary<int, EventMaster> {
				{ 1, Event(1, -10, -5) }, { 2, Event(2, -1, 1) }, { 3, Event(3, 5, 10) },
			},
			LeaderboardTiers = new Dictionary<int, List<LeaderboardTier>> {
				{ 2, new List<LeaderboardTier> {
					new LeaderboardTier { TierId = 8, EventId = 2, MinRank = 11, MaxRank = 100 },
					new LeaderboardTier { TierId = 7, EventId = 2, MinRank = 1, MaxRank = 10 },
				} },
			},
			LeaderboardRewards = new Dictionary<int, List<LeaderboardReward>> {
				{ 7, new List<LeaderboardReward> { new LeaderboardReward { ProductType = ItemType.Armor, ProductId = 20, Quantity = 1 } } },
			},
			EventPointRewards = new Dictionary<int, List<EventPointRewards>> {
				{ 2, new List<EventPointRewards> { new EventPointRewards { MinPoints = 50 }, new EventPointRewards { MinPoints = 150 } } },
			},
			EnemyTuning = new Dictionary<string, Dictionary<string, string>> {
				{ "flyer", new Dictionary<string, string> { { "speed", "12" } } },
			},
			News = new List<News> { new News { Version = 1, LinkUrl = "a" }, new News { Version = 3, LinkUrl = "c" } },
		};
	}

	[Fact]
	public void WrittenModelReadsBackWithItsContent()
	{
		byte[] bytes = Encode(SmallModel());
		DataModel read = Decode(bytes);

		// Samples scalars, the config, maps of structs, a list of ints, nested lists and a map of
		// maps.
		Assert.Equal(7, read.Version);
		Assert.Equal("http://bundles", read.Config.AssetBundleUrl);
		Assert.Equal(5, read.Config.BlueSpark);
		Assert.Equal(ItemType.Currency, read.Items[1].ProductType);
		Assert.Equal(300, read.Items[1].RechargeRate);
		Assert.Equal(0.25, read.Characters[10].Luck);
		Assert.Equal(new List<int> { 10, 11 }, read.CharacterGroupMaster[3].CharacterIds);
		Assert.Equal(5, read.CharacterLevelEvolution[10][0].RequiredLevel);
		Assert.Equal(250, read.CharacterXP[2].CumulativeXP);
		Assert.Equal("12", read.EnemyTuning["flyer"]["speed"]);
		// Unset optional fields stay unset, and CharacterGroupId keeps its "no group" default.
		Assert.False(read.Missions[100].__isset.rewardId);
		Assert.Equal(-1, read.Missions[100].CharacterGroupId);
		// Store is never set in the fixture, so it reads back as null.
		Assert.Null(read.Store);
		// Everything else comes through too: the copy writes the very same bytes.
		Assert.Equal(bytes, Encode(read));
	}

	[Fact]
	public void LookUpsFindByIdAndNameAndGiveNullWhenAbsent()
	{
		DataModel model = SmallModel();

		Assert.Equal("Scout", model.CharacterDefinitionForId(10).CharacterName);
		// An absent id gives null rather than an exception.
		Assert.Null(model.CharacterDefinitionForId(99));
		Assert.Null(model.MissionDefinitionForId(99));
		Assert.Equal(1, model.ItemForName("energon").Id);
		Assert.Null(model.ItemForName("stars"));
		// The bundle id is the item's own BundleId, 4.
		Assert.Equal(4, model.GetItemBundleId(model.ItemForName("energon")));
		Assert.Null(model.EnemyTuningForId("walker"));
		Assert.True(model.AltMeleeAttackEnabledForCharacterId(10));
		Assert.False(model.AltMeleeAttackEnabledForCharacterId(99));
		// Membership goes by the group's CharacterIds only. Id 11 counts even though no character
		// 11 exists, 12 is not listed, and group 4 does not exist.
		Assert.True(model.CharacterGroupContainsCharacter(3, 11));
		Assert.False(model.CharacterGroupContainsCharacter(3, 12));
		Assert.False(model.CharacterGroupContainsCharacter(4, 10));
		Assert.True(model.IsBossMission(model.Missions[100]));
		// Map 1's only mission has two objectives, so the map is expected to hold two stars.
		Assert.Equal(2, model.GetTotalStarsForMap(1));
		// Of news versions 1 and 3, the current one is expected to be 3.
		Assert.Equal(3, model.GetCurrentNews().Version);
	}

	[Fact]
	public void TablesAnswerByLevelRankPointsAndMods()
	{
		DataModel model = SmallModel();

		// With cumulative thresholds 0, 100 and 250, 99 XP is still level 1, exactly 100 reaches
		// level 2, and 1000 stops at level 3, the last row.
		Assert.Equal(1, model.GetLevelForXp(99));
		Assert.Equal(2, model.GetLevelForXp(100));
		Assert.Equal(3, model.GetLevelForXp(1000));
		// Rank 10 falls in tier 7, which covers ranks 1 to 10. Rank 101 is past every tier's
		// MaxRank and event 9 has no tiers, so both give null.
		Assert.Equal(7, model.TierForRank(10, 2).TierId);
		Assert.Null(model.TierForRank(101, 2));
		Assert.Null(model.TierForRank(1, 9));
		// The tiers are stored as 8 then 7 and are expected back as 7 then 8.
		Assert.Equal(new[] { 7, 8 }, Array.ConvertAll(model.LeaderboardTiersList(2), t => t.TierId));
		// Tier 7 has one reward, the armor. Rank 50 lands in tier 8, which has no rewards entry,
		// so the result is an empty array rather than null.
		Assert.Single(model.GetRewardsForTier(model.TierForRank(1, 2)));
		Assert.Empty(model.GetRewardsForTier(model.TierForRank(50, 2)));
		// From 40 to 160 points both rewards are reached; from 100 to 160 only the one at 150.
		Assert.Equal(2, model.RewardsForEventPointsEarned(2, 160, 120).Length);
		Assert.Equal(150, Assert.Single(model.RewardsForEventPointsEarned(2, 160, 60)).MinPoints);
		// The first mod of armor 20 is luck at 0.5; no armor gives 0.
		Assert.Equal(0.5f, model.ValueForMod(model.Armor[20], "luck"));
		Assert.Equal(0f, model.ValueForMod(null, "luck"));
		// Of mods 1 and 2, only mod 2 is tied to an event, event 2, so asking for event 3 finds
		// nothing.
		Assert.Equal(2, model.EventGearModForEvent(new[] { 1, 2 }, model.EventMaster[2]).EventId);
		Assert.Null(model.EventGearModForEvent(new[] { 1, 2 }, model.EventMaster[3]));
	}

	[Fact]
	public void RunningEventIsTheOneWhoseDatesHoldNow()
	{
		DataModel model = SmallModel();
		// Only event 2's window holds now. The earliest event by start date is event 1, ten days
		// back.
		Assert.Equal(2, model.CurrentlyRunningEvent.EventId);
		Assert.Equal(1, model.GetEarliestEvent().EventId);

		// With event 2 gone, one event has ended and the other has not begun, so none is running.
		model.EventMaster.Remove(2);
		Assert.Null(model.CurrentlyRunningEvent);
	}
}
