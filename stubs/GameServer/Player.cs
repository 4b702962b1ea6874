// Plain stand-in of the game server: the one player's profile, built from the data model, and what each call does to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Thrift.Protocol;
using ThriftDataModel;
using ThriftProtocol;
using ThriftProtocol.Debug;
using ThriftProtocol.Equipment;
using ThriftProtocol.Mission;
using DefArmor = ThriftDataModel.Armor;
using DefCharacter = ThriftDataModel.Character;
using ProfileArmor = ThriftProtocol.Armor;
using ProfileCharacter = ThriftProtocol.Character;
using Wave = ThriftProtocol.Mission.EnemyWave;
using WaveEnemy = ThriftProtocol.Mission.Enemy;

namespace GameServerStandIn
{
	/// <summary>
	/// A new player owns the characters that cost nothing, a full tank of each recharging currency,
	/// and finds the data model's "newUser" campaign gifts in the inbox. Prices, rewards and limits
	/// come from the data model; anything the player cannot afford or does not own is refused with
	/// ErrorCode.OutOfSync, and anything paid through the Mobage bank with ErrorCode.Bank (this
	/// stand-in has no bank to debit).
	/// </summary>
	public sealed class Player
	{
		public class Refusal : Exception
		{
			public readonly Error Error;

			public Refusal(ErrorCode code, string message) : this(new Error(code, message)) { }

			public Refusal(Error error) : base(error.ErrorString) { Error = error; }
		}

		readonly Func<DataModel> model;
		readonly Random random = new Random();
		readonly Dictionary<string, Func<byte[], TBase>> calls = new Dictionary<string, Func<byte[], TBase>>();
		readonly HashSet<string> closedTransactions = new HashSet<string>();
		int lastId;
		int startedMission = -1;
		int invitesSent;
		string startedCharacter;

		public UserProfile Profile { get; private set; }

		DataModel Dm { get { return model(); } }

		public static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

		public Player(Func<DataModel> model)
		{
			this.model = model;
			Profile = NewProfile();
			On<ThriftTestRequest>("/Debug/TestThrift", Echo);
			On<GetRangeRequest>("/Leaderboard/GetRange", r => new GetRangeResponse {
				TotalEntries = Board(r.EventId).Count,
				LeaderboardEntries = Board(r.EventId).Where(e => e.Key >= r.MinRank && e.Key <= r.MaxRank).ToDictionary(e => e.Key, e => e.Value) });
			// The stand-in knows no Facebook friends: the board holds the player alone.
			On<GetFBLeadersRequest>("/Leaderboard/GetFB", r => new GetFBLeadersResponse { LeaderboardEntries = Board(r.EventId) });
			On<GetRankRequest>("/Leaderboard/GetRank", r => new GetRankResponse { MyRankStats = MyEntry(r.EventId) });
			On<GetRankRequest>("/Leaderboard/GetRankAndRange", r => new GetRankAndRangeResponse { MyRankStats = MyEntry(r.EventId), LeaderboardEntries = Board(r.EventId) });
			On<MissionStartRequest>("/Mission/Start", StartMission);
			On<MissionFinishRequest>("/Mission/Finish", FinishMission);
			foreach (ItemType slot in new[] { ItemType.Armor, ItemType.MeleeWeapon, ItemType.RangedWeapon }) {
				On<SetEquipmentRequest>("/Equipment/Set" + slot, r => SetEquipment(slot, r));
			}
			On<UpgradeGearRequest>("/Equipment/Upgrade", UpgradeGear);
			On<UpgradeGearRequest>("/Equipment/UpgradeCharacter", LevelUpCharacter);
			On<EvolveCharacterRequest>("/Equipment/EvolveCharacter", Evolve);
			On<GachaSpinRequest>("/Gacha/2/Spin", Spin);
			On<UnlockCharacterRequest>("/Equipment/UnlockCharacter", Unlock);
			On<SellGearRequest>("/Equipment/SellGear", Sell);
			On<ConsumeCurrencyRequest>("/Equipment/ConsumeCurrency", Consume);
			On<GetRequest>("/Sync/UserProfile", r => new UserProfileResponse { UserProfile = Profile });
			On<TransactionMessage>("/Bank/CloseIAP", CloseTransaction);
			On<ClaimGiftRequest>("/Gift/ClaimOne", Claim);
			On<FacebookConnectRequest>("/FB/Connect", FacebookConnect);
			On<FacebookInviteRequest>("/FB/Invite", FacebookInvite);
			On<PurchaseCurrencyRequest>("/Store/Purchase", Purchase);
			On<ChangeCurrencyRequest>("/Debug/ChangeCurrency", r => Debug(() => AddCurrency(r.CurrencyName, r.Amount)));
			On<UnlockAllCharactersRequest>("/Debug/UnlockAllCharacters", r => Debug(() => {
				foreach (DefCharacter c in Dm.Characters.Values.Where(c => !Owns(c.CharacterId))) AddCharacter(c);
			}));
			On<AddAllEquipmentRequest>("/Debug/AddAllEquipment", r => Debug(() => {
				foreach (int id in Dm.WeaponsMelee.Keys) AddGear(ItemType.MeleeWeapon, id);
				foreach (int id in Dm.WeaponsRanged.Keys) AddGear(ItemType.RangedWeapon, id);
				foreach (int id in Dm.Armor.Keys) AddGear(ItemType.Armor, id);
			}));
			On<SetCharacterLevelRequest>("/Debug/SetCharacterLevel", r => Debug(() => {
				ProfileCharacter c = CharacterOf(r.CharacterId);
				c.Level = Math.Max(1, Math.Min(r.TargetLevel, c.MaxLevel));
				c.Xp = Dm.CharacterXP[c.Level - 1].CumulativeXP;
			}));
			On<Gift>("/Debug/AddGift", r => Debug(() => AddGift(r)));
			On<GetRequest>("/Debug/UnlockAllMissions", r => Debug(() => {
				foreach (int id in Dm.Missions.Keys.Where(id => !Profile.MissionProgress.ContainsKey(id))) {
					Profile.MissionProgress[id] = new MissionState(id, 1) { FinishedAt = Now() };
				}
			}));
			On<GetRequest>("/Debug/ResetAccount", r => Debug(() => Profile = NewProfile()));
		}

		void On<T>(string path, Func<T, TBase> answer) where T : TBase, new()
		{
			calls[path] = body => answer(StandInGameServer.Decode<T>(body));
		}

		public TBase Call(string path, byte[] body)
		{
			Func<byte[], TBase> call;
			if (!calls.TryGetValue(path, out call)) {
				throw new Refusal(ErrorCode.Unknown, "no such call: " + path);
			}
			return call(body);
		}

		public UserProfile LoggedIn()
		{
			Profile.UserStats.LastLogin = Now();
			return Profile;
		}

		UserProfile NewProfile()
		{
			long now = Now();
			UserProfile p = new UserProfile();
			p.UserStats = new UserStats("Stand-in Player", 1, now) { CreatedAt = now, DisplayName = "Stand-in Player", EventStats = new Dictionary<string, string>() };
			EventMaster running = RunningEvent();
			SetEventPoints(p.UserStats, running == null ? -1 : running.EventId, 0);
			p.Inventory = new Inventory(new Dictionary<string, ProfileCharacter>(), new Dictionary<string, ProfileArmor>(),
				new Dictionary<string, MeleeWeapon>(), new Dictionary<string, RangedWeapon>());
			p.EquipmentByCharacterId = new Dictionary<string, EquippedGear>();
			p.MissionProgress = new Dictionary<int, MissionState>();
			p.Wallet = new List<CurrencyBalance>();
			p.GachaOffers = new Dictionary<int, GachaOfferState>();
			p.GiftInbox = new Dictionary<string, Gift>();
			Profile = p;
			foreach (Item item in Dm.Items.Values.Where(i => i.ProductType == ItemType.Currency)) {
				p.Wallet.Add(new CurrencyBalance { CurrencyName = item.Name, Balance = item.RechargeRate > 0 ? item.MaxValue : 0, LastRechargeTimestamp = now });
			}
			foreach (DefCharacter c in Dm.Characters.Values.Where(c => c.CostCount == 0 && c.CostCount2 == 0)) {
				AddCharacter(c);
			}
			List<CampaignGift> welcome;
			if (Dm.CampaignGifts != null && Dm.CampaignGifts.TryGetValue("newUser", out welcome)) {
				foreach (CampaignGift g in welcome) {
					AddGift(new Gift { ItemType = g.ProductType, ItemId = g.ProductId, Quantity = g.Quantity, DescriptionText = "Welcome gift", MessageText = "Welcome!" });
				}
			}
			return p;
		}

		// ---- calls ----

		TBase Echo(ThriftTestRequest request)
		{
			ThriftTestResponse response = new ThriftTestResponse();
			foreach (var property in typeof(ThriftTestRequest).GetProperties()) {
				typeof(ThriftTestResponse).GetProperty(property.Name).SetValue(response, property.GetValue(request));
			}
			return response;
		}

		TBase StartMission(MissionStartRequest request)
		{
			ThriftDataModel.Mission mission = MissionOf(request.MissionId);
			ProfileCharacter character = CharacterOf(request.CharacterId);
			Spend("energon", mission.EnergonReq);
			startedMission = mission.MissionId;
			startedCharacter = character.InstanceId;
			// One wave per regular enemy of the data model, 20 s apart, each enemy dropping a blue spark; a boss mission ends with its boss.
			List<ThriftDataModel.Enemy> enemies = Dm.Enemies.Values.Where(e => !e.IsBoss).OrderBy(e => e.EnemyId).ToList();
			if (mission.IsBoss) {
				enemies.AddRange(Dm.Enemies.Values.Where(e => e.IsBoss).Take(1));
			}
			return new MissionStartResponse { EnemyWaves = enemies.Select(e => new Wave {
				SpawnTime = 20, GroupPower = e.GroupPower,
				Enemies = new List<WaveEnemy> { new WaveEnemy { EnemyId = e.EnemyId, TimeDelay = 0, BlueSparks = 1, GreenSparks = 0, RedSparks = 0 } } }).ToList() };
		}

		TBase FinishMission(MissionFinishRequest request)
		{
			if (request.MissionId != startedMission) {
				throw new Refusal(ErrorCode.OutOfSync, "mission " + request.MissionId + " was not started");
			}
			ThriftDataModel.Mission mission = MissionOf(request.MissionId);
			ProfileCharacter character = CharacterOf(startedCharacter);
			PlayerMissionStats stats = request.PlayerStats ?? new PlayerMissionStats();
			startedMission = -1;
			MissionFinishResponse response = new MissionFinishResponse { MissionSuccess = !stats.PlayerDied, CombinedXpMultiplier = 1, CombinedSoftCurrencyMultiplier = 1 };
			MissionState state;
			if (!Profile.MissionProgress.TryGetValue(mission.MissionId, out state)) {
				state = new MissionState(mission.MissionId, 0);
				Profile.MissionProgress[mission.MissionId] = state;
			}
			if (response.MissionSuccess) {
				// The objective played is the one for the next star (1..3).
				if (stats.ObjectiveComplete && state.Stars < 3) {
					state.Stars++;
					AddCurrency("stars", 1);
					Objective objective = Dm.ObjectiveDefinitionForId(new[] { mission.ObjectiveId1, mission.ObjectiveId2, mission.ObjectiveId3 }[state.Stars - 1]);
					if (objective != null && objective.FirstTimeRewardId > 0) {
						response.ObjectiveReward = Reward(objective.FirstTimeRewardId, objective.FirstTimeRewardCount);
					}
				}
				if (state.FinishedAt == 0 && mission.RewardId > 0) {
					response.MissionReward = Reward(mission.RewardId, mission.RewardCount);
				}
				state.FinishedAt = Now();
			}
			response.SoftCurrencyGained = stats.RedSparks * Dm.Config.RedSpark + stats.GreenSparks * Dm.Config.GreenSpark + stats.BlueSparks * Dm.Config.BlueSpark;
			AddCurrency("credits", response.SoftCurrencyGained);
			int levelBefore = character.Level;
			response.XpGained = stats.TotalKills * 10 + (response.MissionSuccess ? 50 : 0);
			character.Xp += response.XpGained;
			character.Level = Math.Min(character.MaxLevel, Dm.GetLevelForXp(character.Xp));
			response.LevelUp = character.Level > levelBefore;
			EventMaster running = RunningEvent();
			if (running != null && new[] { running.EasyMissionId, running.NormalMissionId, running.HardMissionId }.Contains(mission.MissionId)) {
				response.EarnedEventPoints = response.MissionSuccess ? stats.TotalKills : 0;
				response.TotalEventPoints = EventPoints(running.EventId) + response.EarnedEventPoints;
				SetEventPoints(Profile.UserStats, running.EventId, response.TotalEventPoints);
			}
			response.UserProfile = Profile;
			return response;
		}

		TBase SetEquipment(ItemType slot, SetEquipmentRequest request)
		{
			ProfileCharacter character = CharacterOf(request.CharacterInstanceId);
			string item = request.ItemInstanceId;
			if (item != SharedConstants.DefaultGearId && !OwnsGear(slot, item)) {
				throw new Refusal(ErrorCode.OutOfSync, "no " + slot + " " + item);
			}
			foreach (EquippedGear gear in Profile.EquipmentByCharacterId.Values) {
				if (Slot(gear, slot) == item) {
					SetSlot(gear, slot, SharedConstants.DefaultGearId); // one piece, one wearer
				}
			}
			SetSlot(Profile.EquipmentByCharacterId[character.InstanceId], slot, item);
			return new SetEquipmentResponse { EquipmentByCharacterId = Profile.EquipmentByCharacterId };
		}

		TBase UpgradeGear(UpgradeGearRequest request)
		{
			Inventory inventory = Profile.Inventory;
			switch (request.ItemType) {
			case ItemType.MeleeWeapon: {
					MeleeWeapon gear = Find(inventory.MeleeWeaponMap, request.ItemId);
					WeaponMelee def = Dm.MeleeWeaponDefinitionForId(gear.DefinitionId);
					gear.Level = LevelUp(gear.Level, def.MaxLevel, def.Rarity);
					gear.DpMelee = Scale(def.DpMin, def.DpMax, gear.Level, def.MaxLevel);
					break;
				}
			case ItemType.RangedWeapon: {
					RangedWeapon gear = Find(inventory.RangedWeaponMap, request.ItemId);
					WeaponRanged def = Dm.RangedWeaponDefinitionForId(gear.DefinitionId);
					gear.Level = LevelUp(gear.Level, def.MaxLevel, def.Rarity);
					gear.DpRanged = Scale(def.DpMin, def.DpMax, gear.Level, def.MaxLevel);
					break;
				}
			case ItemType.Armor: {
					ProfileArmor gear = Find(inventory.ArmorMap, request.ItemId);
					DefArmor def = Dm.ArmorDefinitionForId(gear.DefinitionId);
					gear.Level = LevelUp(gear.Level, def.MaxLevel, def.Rarity);
					gear.Hp = Scale(def.HpMin, def.HpMax, gear.Level, def.MaxLevel);
					break;
				}
			default:
				throw new Refusal(ErrorCode.OutOfSync, request.ItemType + " cannot be upgraded");
			}
			return new UpgradeGearResponse { UserProfile = Profile };
		}

		/// <summary>Pays the GearLevelUp price of the next level in credits.</summary>
		int LevelUp(int level, int maxLevel, int rarity)
		{
			if (level >= maxLevel) {
				throw new Refusal(ErrorCode.OutOfSync, "already at the top level");
			}
			GearLevelUp row = Dm.GearLevelUp[level + 1];
			Spend("credits", new[] { row.Rarity1TotalCoinCost, row.Rarity1TotalCoinCost, row.Rarity2TotalCoinCost, row.Rarity3TotalCoinCost, row.Rarity4TotalCoinCost, row.Rarity5TotalCoinCost }[rarity >= 2 && rarity <= 5 ? rarity : 1]);
			return level + 1;
		}

		static int Scale(int min, int max, int level, int maxLevel)
		{
			return maxLevel <= 1 ? max : min + (max - min) * (level - 1) / (maxLevel - 1);
		}

		/// <summary>Buys the XP left to the next level, at the share of the level's shard cost still to earn, in credits.</summary>
		TBase LevelUpCharacter(UpgradeGearRequest request)
		{
			ProfileCharacter c = CharacterOf(request.ItemId);
			if (c.Level >= c.MaxLevel) {
				throw new Refusal(ErrorCode.OutOfSync, "character at its top level");
			}
			CharacterXP next = Dm.CharacterXP[c.Level];
			int width = next.CumulativeXP - Dm.CharacterXP[c.Level - 1].CumulativeXP;
			Spend("credits", (int)Math.Round(next.EnergonShardCost * (next.CumulativeXP - c.Xp) / (double)width, MidpointRounding.ToEven));
			c.Xp = next.CumulativeXP;
			c.Level = Math.Min(c.MaxLevel, Dm.GetLevelForXp(c.Xp));
			return new UpgradeGearResponse { UserProfile = Profile };
		}

		TBase Evolve(EvolveCharacterRequest request)
		{
			ProfileCharacter c = CharacterOf(request.CharacterId);
			List<CharacterLevelEvolution> steps;
			CharacterLevelEvolution step = null;
			if (Dm.CharacterLevelEvolution.TryGetValue(c.DefinitionId, out steps)) {
				step = steps.Find(s => s.EvolutionCount == request.EvolutionCount);
			}
			if (step == null || request.EvolutionCount != c.EvoCount + 1 || c.Level < step.RequiredLevel) {
				throw new Refusal(ErrorCode.OutOfSync, "evolution " + request.EvolutionCount + " not available");
			}
			Pay(step.EvolutionItem1Id, step.EvolutionItem1Cost);
			Pay(step.EvolutionItem2Id, step.EvolutionItem2Cost);
			Pay(step.EvolutionItem3Id, step.EvolutionItem3Cost);
			c.EvoCount = request.EvolutionCount;
			c.MaxLevel = MaxLevel(c.DefinitionId, c.EvoCount);
			return new EvolveCharacterResponse { UserProfile = Profile };
		}

		/// <summary>Picks one piece of gear from the buckets of the offer's weights; each extra comes with its Probability (%).</summary>
		TBase Spin(GachaSpinRequest request)
		{
			GachaOffer offer;
			if (!Dm.GachaOffers.TryGetValue(request.GachaOfferId, out offer)) {
				throw new Refusal(ErrorCode.OutOfSync, "no gacha offer " + request.GachaOfferId);
			}
			GachaOfferState state;
			if (!Profile.GachaOffers.TryGetValue(offer.GachaOfferId, out state)) {
				state = new GachaOfferState { Count = 0 };
			}
			if (offer.OfferClaimLimit > 0 && state.Count >= offer.OfferClaimLimit) {
				throw new Refusal(ErrorCode.OutOfSync, "offer " + offer.GachaOfferId + " used up");
			}
			Pay(offer.CurrencyId, offer.Price);
			List<GachaBucket> pool = Dm.GachaWeight[offer.GachaWeightId].SelectMany(w => Dm.GachaBucket[w.GachaBucketId]).ToList();
			GachaBucket prize = pool[random.Next(pool.Count)];
			string instance = AddGear(prize.ProductType, prize.ProductId);
			GachaSpinResponse response = new GachaSpinResponse {
				MeleeWeaponList = new List<string>(), RangedWeaponList = new List<string>(), ArmorList = new List<string>(),
				GiftedMeleeWeaponList = new List<int>(), GiftedRangedWeaponList = new List<int>(), GiftedArmorList = new List<int>(),
				GachaExtraItems = new List<GachaExtraItem>() };
			(prize.ProductType == ItemType.MeleeWeapon ? response.MeleeWeaponList : prize.ProductType == ItemType.RangedWeapon ? response.RangedWeaponList : response.ArmorList).Add(instance);
			List<GachaExtra> extras;
			if (Dm.GachaExtra != null && Dm.GachaExtra.TryGetValue(offer.GachaOfferId, out extras)) {
				foreach (GachaExtra extra in extras.Where(e => random.Next(100) < e.Probability)) {
					AddCurrency(Dm.Items[extra.ProductId].Name, extra.Quantity);
					response.GachaExtraItems.Add(new GachaExtraItem { ItemId = extra.ProductId, Amount = extra.Quantity });
				}
			}
			state.Count++;
			Profile.GachaOffers[offer.GachaOfferId] = state;
			response.UserProfile = Profile;
			return response;
		}

		TBase Unlock(UnlockCharacterRequest request)
		{
			DefCharacter def = Dm.CharacterDefinitionForId(request.CharacterId);
			if (def == null || Owns(def.CharacterId)) {
				throw new Refusal(ErrorCode.OutOfSync, "character " + request.CharacterId + " cannot be unlocked");
			}
			if (request.CurrencyOption == 2) {
				Pay(def.CostItemId2, def.CostCount2);
			} else {
				Pay(def.CostItemId, def.CostCount);
			}
			AddCharacter(def);
			return new UnlockCharacterResponse { UserProfile = Profile };
		}

		TBase Sell(SellGearRequest request)
		{
			if (Profile.EquipmentByCharacterId.Values.Any(g => Slot(g, request.ItemType) == request.ItemId)) {
				throw new Refusal(ErrorCode.OutOfSync, "gear " + request.ItemId + " is equipped");
			}
			int price;
			switch (request.ItemType) {
			case ItemType.MeleeWeapon: price = Find(Profile.Inventory.MeleeWeaponMap, request.ItemId).SellPrice; break;
			case ItemType.RangedWeapon: price = Find(Profile.Inventory.RangedWeaponMap, request.ItemId).SellPrice; break;
			case ItemType.Armor: price = Find(Profile.Inventory.ArmorMap, request.ItemId).SellPrice; break;
			default: throw new Refusal(ErrorCode.OutOfSync, request.ItemType + " cannot be sold");
			}
			RemoveGear(request.ItemType, request.ItemId);
			AddCurrency("credits", price);
			return new UserProfileResponse { UserProfile = Profile };
		}

		/// <summary>Lowers the balance; using up a refill ("energonFull") also fills its currency ("energon").</summary>
		TBase Consume(ConsumeCurrencyRequest request)
		{
			if (request.Amount <= 0) {
				throw new Refusal(ErrorCode.OutOfSync, "nothing to consume");
			}
			Spend(request.CurrencyName, request.Amount);
			if (request.CurrencyName.EndsWith("Full")) {
				string filled = request.CurrencyName.Substring(0, request.CurrencyName.Length - 4);
				CurrencyBalance balance = Wallet(filled);
				balance.Balance = Math.Max(balance.Balance, Dm.ItemForName(filled).MaxValue);
			}
			return new ConsumeCurrencyResponse { UserProfile = Profile };
		}

		TBase CloseTransaction(TransactionMessage request)
		{
			if (string.IsNullOrEmpty(request.TransactionId) || !closedTransactions.Add(request.TransactionId)) {
				throw new Refusal(BankError("transaction " + request.TransactionId + " unknown or already closed"));
			}
			return new TransactionMessage { TransactionId = request.TransactionId };
		}

		TBase Claim(ClaimGiftRequest request)
		{
			Gift gift;
			if (request.GiftInstanceId == null || !Profile.GiftInbox.TryGetValue(request.GiftInstanceId, out gift)) {
				throw new Refusal(ErrorCode.OutOfSync, "no gift " + request.GiftInstanceId);
			}
			Grant(gift.ItemType, gift.ItemId, gift.Quantity);
			Profile.GiftInbox.Remove(gift.InstanceId);
			return new ClaimGiftResponse { UserProfile = Profile };
		}

		/// <summary>The first connect brings the data model's "fbLogin" campaign gifts to the inbox.</summary>
		TBase FacebookConnect(FacebookConnectRequest request)
		{
			if (string.IsNullOrEmpty(request.AccessToken)) {
				throw new Refusal(ErrorCode.OutOfSync, "no Facebook token");
			}
			List<CampaignGift> gifts;
			if (Profile.UserStats.FacebookId == null && Dm.CampaignGifts != null && Dm.CampaignGifts.TryGetValue("fbLogin", out gifts)) {
				foreach (CampaignGift g in gifts) {
					AddGift(new Gift { ItemType = g.ProductType, ItemId = g.ProductId, Quantity = g.Quantity, DescriptionText = "Facebook connect gift", MessageText = "Thanks for connecting!" });
				}
			}
			Profile.UserStats.FacebookId = request.AccessToken;
			return new FacebookConnectResponse { UserProfile = Profile };
		}

		TBase FacebookInvite(FacebookInviteRequest request)
		{
			invitesSent += request.TargetUsers == null ? 0 : request.TargetUsers.Count;
			return new UserProfileResponse { UserProfile = Profile };
		}

		TBase Purchase(PurchaseCurrencyRequest request)
		{
			StoreItem item;
			if (!Dm.Store.TryGetValue(request.OfferId, out item) || !item.IsEnabled) {
				throw new Refusal(ErrorCode.OutOfSync, "no store item " + request.OfferId);
			}
			Pay(item.CostItemId, item.Price);
			if (item.IsStoreBundleItem) {
				foreach (StoreBundleItem part in Dm.StoreBundles[item.StoreBundleId]) {
					Grant((ItemType)part.ProductType, part.ProductId, part.Quantity);
				}
			} else {
				Grant(ItemType.Currency, item.ProductId, item.Quantity);
			}
			return new PurchaseCurrencyResponse { UserProfile = Profile };
		}

		TBase Debug(Action change)
		{
			change();
			return new DebugResponse { UserProfile = Profile };
		}

		// ---- the profile ----

		string NextId(string kind) { return kind + "-" + (++lastId); }

		bool Owns(int characterId)
		{
			return Profile.Inventory.CharacterMap.Values.Any(c => c.DefinitionId == characterId);
		}

		void AddCharacter(DefCharacter def)
		{
			DefArmor armor = Dm.ArmorDefinitionForId(def.DefaultArmorId);
			WeaponMelee melee = Dm.MeleeWeaponDefinitionForId(def.DefaultMeleeId);
			WeaponRanged ranged = Dm.RangedWeaponDefinitionForId(def.DefaultRangedId);
			ProfileCharacter c = new ProfileCharacter {
				InstanceId = NextId("character"), DefinitionId = def.CharacterId, Level = 1, Xp = 0, MaxLevel = MaxLevel(def.CharacterId, 0), EvoCount = 0,
				Hp = armor == null ? 100 : armor.HpMin, DpMelee = melee == null ? 10 : melee.DpMin, DpRanged = ranged == null ? 10 : ranged.DpMin };
			Profile.Inventory.CharacterMap[c.InstanceId] = c;
			string none = SharedConstants.DefaultGearId;
			Profile.EquipmentByCharacterId[c.InstanceId] = new EquippedGear { EquippedArmor = none, EquippedMeleeWeapon = none, EquippedRangedWeapon = none };
		}

		/// <summary>The level cap after evoCount evolutions: the next evolution's RequiredLevel, or the XP table's length after the last.</summary>
		int MaxLevel(int definitionId, int evoCount)
		{
			List<CharacterLevelEvolution> steps;
			CharacterLevelEvolution next = Dm.CharacterLevelEvolution.TryGetValue(definitionId, out steps) ? steps.Find(s => s.EvolutionCount == evoCount + 1) : null;
			return next == null ? Dm.CharacterXP.Count : next.RequiredLevel;
		}

		string AddGear(ItemType type, int definitionId)
		{
			string id = NextId(type.ToString());
			switch (type) {
			case ItemType.MeleeWeapon: {
					WeaponMelee def = Dm.MeleeWeaponDefinitionForId(definitionId);
					Profile.Inventory.MeleeWeaponMap[id] = new MeleeWeapon(id, definitionId, 1, 50 * def.Rarity) { DpMelee = def.DpMin };
					break;
				}
			case ItemType.RangedWeapon: {
					WeaponRanged def = Dm.RangedWeaponDefinitionForId(definitionId);
					Profile.Inventory.RangedWeaponMap[id] = new RangedWeapon(id, definitionId, 1, 50 * def.Rarity) { DpRanged = def.DpMin };
					break;
				}
			case ItemType.Armor: {
					DefArmor def = Dm.ArmorDefinitionForId(definitionId);
					Profile.Inventory.ArmorMap[id] = new ProfileArmor(id, definitionId, 1, def.HpMin, 50 * def.Rarity);
					break;
				}
			default:
				throw new Refusal(ErrorCode.OutOfSync, type + " is not gear");
			}
			return id;
		}

		void AddGift(Gift gift)
		{
			gift.InstanceId = NextId("gift");
			gift.CreatedAt = Now();
			gift.ExpireAt = gift.CreatedAt + 30L * 24 * 3600 * 1000;
			Profile.GiftInbox[gift.InstanceId] = gift;
		}

		void Grant(ItemType type, int id, int quantity)
		{
			switch (type) {
			case ItemType.Currency:
			case ItemType.Boost:
				AddCurrency(Dm.Items[id].Name, quantity);
				break;
			case ItemType.Character:
				if (!Owns(id)) AddCharacter(Dm.Characters[id]);
				break;
			default:
				for (int i = 0; i < quantity; i++) AddGear(type, id);
				break;
			}
		}

		ObjectiveReward Reward(int itemId, int amount)
		{
			Grant(ItemType.Currency, itemId, amount);
			return new ObjectiveReward { ItemId = itemId, Amount = amount };
		}

		/// <summary>The wallet entry, with what it has recharged since (RechargeRate ms per unit, up to MaxValue) added in.</summary>
		CurrencyBalance Wallet(string name)
		{
			CurrencyBalance balance = Profile.Wallet.Find(b => b.CurrencyName == name);
			if (balance == null) {
				balance = new CurrencyBalance { CurrencyName = name, Balance = 0, LastRechargeTimestamp = Now() };
				Profile.Wallet.Add(balance);
			}
			Item item = Dm.ItemForName(name);
			if (item != null && item.RechargeRate > 0) {
				long now = Now();
				long units = (now - balance.LastRechargeTimestamp) / item.RechargeRate;
				if (balance.Balance + units >= item.MaxValue) {
					balance.Balance = Math.Max(balance.Balance, item.MaxValue);
					balance.LastRechargeTimestamp = now;
				} else {
					balance.Balance += (int)units;
					balance.LastRechargeTimestamp += units * item.RechargeRate;
				}
			}
			return balance;
		}

		void AddCurrency(string name, int amount)
		{
			Wallet(name).Balance += amount;
		}

		void Spend(string name, int amount)
		{
			CurrencyBalance balance = Wallet(name);
			if (balance.Balance < amount) {
				throw new Refusal(ErrorCode.OutOfSync, "not enough " + name + ": " + balance.Balance + " < " + amount);
			}
			balance.Balance -= amount;
		}

		/// <summary>Item id 0 is the Mobage bank's currency, which this stand-in cannot debit.</summary>
		void Pay(int itemId, int amount)
		{
			if (amount <= 0) {
				return;
			}
			if (itemId == 0) {
				throw new Refusal(BankError("the bank answers unpaid"));
			}
			Spend(Dm.Items[itemId].Name, amount);
		}

		static Error BankError(string message)
		{
			Error error = new Error(ErrorCode.Bank, message);
			error.BankErrorParams = new BankErrorParams { Message = message };
			return error;
		}

		ProfileCharacter CharacterOf(string instanceId)
		{
			return Find(Profile.Inventory.CharacterMap, instanceId);
		}

		ThriftDataModel.Mission MissionOf(int missionId)
		{
			ThriftDataModel.Mission mission = Dm.MissionDefinitionForId(missionId);
			if (mission == null) {
				throw new Refusal(ErrorCode.OutOfSync, "no mission " + missionId);
			}
			return mission;
		}

		static T Find<T>(Dictionary<string, T> map, string id)
		{
			T value;
			if (id == null || !map.TryGetValue(id, out value)) {
				throw new Refusal(ErrorCode.OutOfSync, "not owned: " + id);
			}
			return value;
		}

		/// <summary>Removes the gear and tells whether it was there.</summary>
		bool RemoveGear(ItemType slot, string id)
		{
			Inventory inventory = Profile.Inventory;
			return slot == ItemType.Armor ? inventory.ArmorMap.Remove(id) : slot == ItemType.MeleeWeapon ? inventory.MeleeWeaponMap.Remove(id) : inventory.RangedWeaponMap.Remove(id);
		}

		bool OwnsGear(ItemType slot, string id)
		{
			Inventory inventory = Profile.Inventory;
			return slot == ItemType.Armor ? inventory.ArmorMap.ContainsKey(id) : slot == ItemType.MeleeWeapon ? inventory.MeleeWeaponMap.ContainsKey(id) : inventory.RangedWeaponMap.ContainsKey(id);
		}

		static string Slot(EquippedGear gear, ItemType slot)
		{
			return slot == ItemType.Armor ? gear.EquippedArmor : slot == ItemType.MeleeWeapon ? gear.EquippedMeleeWeapon : gear.EquippedRangedWeapon;
		}

		static void SetSlot(EquippedGear gear, ItemType slot, string item)
		{
			if (slot == ItemType.Armor) gear.EquippedArmor = item;
			else if (slot == ItemType.MeleeWeapon) gear.EquippedMeleeWeapon = item;
			else gear.EquippedRangedWeapon = item;
		}

		// ---- events ----

		EventMaster RunningEvent()
		{
			DateTime now = DateTime.UtcNow;
			return Dm.EventMaster == null ? null : Dm.EventMaster.Values.OrderBy(e => e.EventId)
				.FirstOrDefault(e => Date(e.StartDate, DateTime.MinValue) <= now && now < Date(e.EndDate, DateTime.MaxValue));
		}

		/// <summary>An empty or unreadable date is open-ended.</summary>
		static DateTime Date(string text, DateTime open)
		{
			DateTime date;
			return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out date) ? date : open;
		}

		/// <summary>UserStats.EventStats holds the points of one event: {"eventId", "eventPoints"}.</summary>
		int EventPoints(int eventId)
		{
			Dictionary<string, string> stats = Profile.UserStats.EventStats;
			return stats["eventId"] == eventId.ToString() ? int.Parse(stats["eventPoints"]) : 0;
		}

		static void SetEventPoints(UserStats stats, int eventId, int points)
		{
			stats.EventStats["eventId"] = eventId.ToString();
			stats.EventStats["eventPoints"] = points.ToString();
		}

		LeaderboardEntry MyEntry(int eventId)
		{
			int points = EventPoints(eventId);
			ProfileCharacter best = Profile.Inventory.CharacterMap.Values.OrderByDescending(c => c.Level).FirstOrDefault();
			return new LeaderboardEntry {
				Nickname = Profile.UserStats.DisplayName, Rank = points > 0 ? 1 : 0, Points = points, ProfilePicUrl = string.Empty,
				CharacterLevel = best == null ? 0 : best.Level, MaxLevelCharacterId = best == null ? 0 : best.DefinitionId };
		}

		/// <summary>The stand-in's leaderboard: this one player, ranked 1 once they have points.</summary>
		Dictionary<int, LeaderboardEntry> Board(int eventId)
		{
			LeaderboardEntry me = MyEntry(eventId);
			Dictionary<int, LeaderboardEntry> board = new Dictionary<int, LeaderboardEntry>();
			if (me.Rank > 0) {
				board[me.Rank] = me;
			}
			return board;
		}
	}
}
