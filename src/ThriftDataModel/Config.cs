/*
 * Holds a configuration record that is moved over the Thrift protocol, with Read filling it from a
 * TProtocol and Write sending it back out. Four values (Version, AssetBundleUrl, MinClientiOS,
 * MinClientAndroid) are plain auto-properties. Write always emits them, and Read fails without
 * them. The other thirty-two are optional, and each of their setters raises a matching flag in the
 * shared __isset struct. Write checks those flags, plus a null check for strings, to decide which
 * optional fields to emit. Read assigns through the same setters, so an object read from a stream
 * keeps flags for exactly the fields it received; ToString ignores the flags and prints
 * everything.
 */
using System.Text;
using System;
using Thrift.Protocol;
using Thrift.Transport;
using System.Linq;

namespace ThriftDataModel
{
	/// <summary>
	/// The nested Isset struct is also marked [Serializable], so runtime serialization carries the
	/// presence flags along with the values. The Thrift path through Read and Write is a separate
	/// route that does not depend on this attribute.
	/// </summary>
	[Serializable]
	public class Config : TAbstractBase, TBase
	{

		/// <summary>
		/// Field 1, sent as an I64. Unlike the optional members further down, it has no presence
		/// flag, so Write sends it even while it still holds the default 0. Read throws if the
		/// stream lacks it.
		/// </summary>
		public long Version { get; set; }

		/// <summary>
		/// Field 2, a required string. It has no flag, and Write emits it unconditionally, without
		/// the null check the optional strings get.
		/// </summary>
		public string AssetBundleUrl { get; set; }

		/// <summary>
		/// Fields 10 and 11 carry these two required strings. IDs 3 through 9 are not mapped to
		/// anything and land in Read's default skip.
		/// </summary>
		public string MinClientiOS { get; set; }

		public string MinClientAndroid { get; set; }

		/// <summary>
		/// Every optional member from here down follows the same pattern: a private backing field
		/// plus a setter that raises the matching __isset flag. The flag is raised even when the
		/// assigned value is the type default (0, false or null). Nothing in this class lowers a
		/// flag again; only writing __isset directly does.
		/// </summary>
		private string _iosUpdateUrl;
		public string IosUpdateUrl
		{
			get
			{
				return _iosUpdateUrl;
			}
			set
			{
				__isset.iosUpdateUrl = true;
				this._iosUpdateUrl = value;
			}
		}

		private string _androidUpdateUrl;
		public string AndroidUpdateUrl
		{
			get
			{
				return _androidUpdateUrl;
			}
			set
			{
				__isset.androidUpdateUrl = true;
				this._androidUpdateUrl = value;
			}
		}

		private int _sparkLevelScoreValue;
		public int SparkLevelScoreValue
		{
			get
			{
				return _sparkLevelScoreValue;
			}
			set
			{
				__isset.sparkLevelScoreValue = true;
				this._sparkLevelScoreValue = value;
			}
		}

		private int _redSpark;
		public int RedSpark
		{
			get
			{
				return _redSpark;
			}
			set
			{
				__isset.redSpark = true;
				this._redSpark = value;
			}
		}

		private int _greenSpark;
		public int GreenSpark
		{
			get
			{
				return _greenSpark;
			}
			set
			{
				__isset.greenSpark = true;
				this._greenSpark = value;
			}
		}

		private int _blueSpark;
		public int BlueSpark
		{
			get
			{
				return _blueSpark;
			}
			set
			{
				__isset.blueSpark = true;
				this._blueSpark = value;
			}
		}

		/// <summary>
		/// Doubles in fields 18 to 27 are taken only when the wire type is TType.Double. For
		/// example, an I32 sent as field 18 is skipped, leaving CritRangedMultiplier at 0.0 and its
		/// flag down on a fresh object.
		/// </summary>
		private double _critRangedMultiplier;
		public double CritRangedMultiplier
		{
			get
			{
				return _critRangedMultiplier;
			}
			set
			{
				__isset.critRangedMultiplier = true;
				this._critRangedMultiplier = value;
			}
		}

		private double _critMeleeMultiplier;
		public double CritMeleeMultiplier
		{
			get
			{
				return _critMeleeMultiplier;
			}
			set
			{
				__isset.critMeleeMultiplier = true;
				this._critMeleeMultiplier = value;
			}
		}

		private double _maxMeleeCrit;
		public double MaxMeleeCrit
		{
			get
			{
				return _maxMeleeCrit;
			}
			set
			{
				__isset.maxMeleeCrit = true;
				this._maxMeleeCrit = value;
			}
		}

		private double _maxRangedCrit;
		public double MaxRangedCrit
		{
			get
			{
				return _maxRangedCrit;
			}
			set
			{
				__isset.maxRangedCrit = true;
				this._maxRangedCrit = value;
			}
		}

		private double _maxLuck;
		public double MaxLuck
		{
			get
			{
				return _maxLuck;
			}
			set
			{
				__isset.maxLuck = true;
				this._maxLuck = value;
			}
		}

		private double _maxHealthBonus;
		public double MaxHealthBonus
		{
			get
			{
				return _maxHealthBonus;
			}
			set
			{
				__isset.maxHealthBonus = true;
				this._maxHealthBonus = value;
			}
		}

		private double _maxCoinIncrease;
		public double MaxCoinIncrease
		{
			get
			{
				return _maxCoinIncrease;
			}
			set
			{
				__isset.maxCoinIncrease = true;
				this._maxCoinIncrease = value;
			}
		}

		private double _dashAttackShootDelay;
		public double DashAttackShootDelay
		{
			get
			{
				return _dashAttackShootDelay;
			}
			set
			{
				__isset.dashAttackShootDelay = true;
				this._dashAttackShootDelay = value;
			}
		}

		private double _dashShootDelay;
		public double DashShootDelay
		{
			get
			{
				return _dashShootDelay;
			}
			set
			{
				__isset.dashShootDelay = true;
				this._dashShootDelay = value;
			}
		}

		private double _rangedTargetTime;
		public double RangedTargetTime
		{
			get
			{
				return _rangedTargetTime;
			}
			set
			{
				__isset.rangedTargetTime = true;
				this._rangedTargetTime = value;
			}
		}

		/// <summary>
		/// LastMissionId, StartSpecialMissionId and StartEventMissionId are plain ints here.
		/// Nothing in this class relates them to one another or checks their range.
		/// </summary>
		private int _lastMissionId;
		public int LastMissionId
		{
			get
			{
				return _lastMissionId;
			}
			set
			{
				__isset.lastMissionId = true;
				this._lastMissionId = value;
			}
		}

		private int _continueSynergonCost;
		public int ContinueSynergonCost
		{
			get
			{
				return _continueSynergonCost;
			}
			set
			{
				__isset.continueSynergonCost = true;
				this._continueSynergonCost = value;
			}
		}

		private int _continueAscCost;
		public int ContinueAscCost
		{
			get
			{
				return _continueAscCost;
			}
			set
			{
				__isset.continueAscCost = true;
				this._continueAscCost = value;
			}
		}

		/// <summary>
		/// Arrives as field 31 of type I32. The number is stored as given, with no unit conversion
		/// or range check anywhere in this class.
		/// </summary>
		private int _loginNetworkResponseTime;
		public int LoginNetworkResponseTime
		{
			get
			{
				return _loginNetworkResponseTime;
			}
			set
			{
				__isset.loginNetworkResponseTime = true;
				this._loginNetworkResponseTime = value;
			}
		}

		/// <summary>
		/// Optional strings (this one, AmazonUpdateUrl, the two update URLs and DisabledBankText)
		/// are written only when the flag is set and the value is non-null. Assigning null
		/// therefore raises the flag, yet Write still leaves the field out.
		/// </summary>
		private string _minClientAmazon;
		public string MinClientAmazon
		{
			get
			{
				return _minClientAmazon;
			}
			set
			{
				__isset.minClientAmazon = true;
				this._minClientAmazon = value;
			}
		}

		private string _amazonUpdateUrl;
		public string AmazonUpdateUrl
		{
			get
			{
				return _amazonUpdateUrl;
			}
			set
			{
				__isset.amazonUpdateUrl = true;
				this._amazonUpdateUrl = value;
			}
		}

		/// <summary>
		/// Read accepts this value only as TType.I32 under field ID 34.
		/// </summary>
		private int _startSpecialMissionId;
		/// <summary>
		/// When this mission is completed we turn on the Special Mission state.
		/// </summary>
		public int StartSpecialMissionId
		{
			get
			{
				return _startSpecialMissionId;
			}
			set
			{
				__isset.startSpecialMissionId = true;
				this._startSpecialMissionId = value;
			}
		}

		/// <summary>
		/// Read takes fields 35 to 37 only as TType.Bool. Any other wire type for them is skipped,
		/// leaving the value false and, on a fresh object, the flag down.
		/// </summary>
		private bool _offerWallIOS;
		/// <summary>
		/// Are we delivering a sponsorpay offer wall to the user on iOS or not?
		/// </summary>
		public bool OfferWallIOS
		{
			get
			{
				return _offerWallIOS;
			}
			set
			{
				__isset.offerWallIOS = true;
				this._offerWallIOS = value;
			}
		}

		private bool _offerWallAndroid;
		/// <summary>
		/// Are we delivering a sponsorpay offer wall to the user on Android or not?
		/// </summary>
		public bool OfferWallAndroid
		{
			get
			{
				return _offerWallAndroid;
			}
			set
			{
				__isset.offerWallAndroid = true;
				this._offerWallAndroid = value;
			}
		}

		private bool _offerWallAmazon;
		/// <summary>
		/// Are we delivering a sponsorpay offer wall to the user on Amazon or not?
		/// </summary>
		public bool OfferWallAmazon
		{
			get
			{
				return _offerWallAmazon;
			}
			set
			{
				__isset.offerWallAmazon = true;
				this._offerWallAmazon = value;
			}
		}

		private int _missionEventPopupCount;
		/// <summary>
		/// Shows how many races to complete before the client receives
		/// a pop-up about a mission event.
		/// </summary>
		public int MissionEventPopupCount
		{
			get
			{
				return _missionEventPopupCount;
			}
			set
			{
				__isset.missionEventPopupCount = true;
				this._missionEventPopupCount = value;
			}
		}

		private int _boostStoreId;
		/// <summary>
		/// Which store-id to use for a specific 'limited time only' offering for the
		/// sterilize - power-up for level 41 specifically
		/// </summary>
		public int BoostStoreId
		{
			get
			{
				return _boostStoreId;
			}
			set
			{
				__isset.boostStoreId = true;
				this._boostStoreId = value;
			}
		}

		/// <summary>
		/// Field 40. Write emits it on its own flag alone, independently of whether
		/// DisabledBankText (field 41) is present or set.
		/// </summary>
		private bool _disableBank;
		/// <summary>
		/// When true, the bank is always closed, when false it opens normally once unlocked via premium missions.
		/// </summary>
		public bool DisableBank
		{
			get
			{
				return _disableBank;
			}
			set
			{
				__isset.disableBank = true;
				this._disableBank = value;
			}
		}

		private string _disabledBankText;
		/// <summary>
		/// When the bank is disabled, this string is shown on the button instead of the regular text.
		/// </summary>
		public string DisabledBankText
		{
			get
			{
				return _disabledBankText;
			}
			set
			{
				__isset.disabledBankText = true;
				this._disabledBankText = value;
			}
		}

		/// <summary>
		/// Field 42, stored as given. Zero or negative counts pass through Read and Write
		/// unchanged.
		/// </summary>
		private int _numChancesBetweenBundleOfferImpressions;
		/// <summary>
		/// How many chances to play in between impressions for the bundle store offer.
		/// </summary>
		public int NumChancesBetweenBundleOfferImpressions
		{
			get
			{
				return _numChancesBetweenBundleOfferImpressions;
			}
			set
			{
				__isset.numChancesBetweenBundleOfferImpressions = true;
				this._numChancesBetweenBundleOfferImpressions = value;
			}
		}

		private int _startEventMissionId;
		/// <summary>
		/// When localevents are enabled and this mission is completed we turn on the Event state explicitly.
		/// </summary>
		public int StartEventMissionId
		{
			get
			{
				return _startEventMissionId;
			}
			set
			{
				__isset.startEventMissionId = true;
				this._startEventMissionId = value;
			}
		}


		/// <summary>
		/// Public and mutable, so a caller can clear a flag to stop Write from emitting a field
		/// without touching its value. Read never resets it, so reading into an object that already
		/// had flags raised keeps them, even for fields absent from the new stream.
		/// </summary>
		public Isset __isset;
		/// <summary>
		/// One flag per optional field, named after that field. A new Config starts with every flag
		/// false because this struct field is default-initialised.
		/// </summary>
		[Serializable]
		public struct Isset {
			public bool iosUpdateUrl;
			public bool androidUpdateUrl;
			public bool sparkLevelScoreValue;
			public bool redSpark;
			public bool greenSpark;
			public bool blueSpark;
			public bool critRangedMultiplier;
			public bool critMeleeMultiplier;
			public bool maxMeleeCrit;
			public bool maxRangedCrit;
			public bool maxLuck;
			public bool maxHealthBonus;
			public bool maxCoinIncrease;
			public bool dashAttackShootDelay;
			public bool dashShootDelay;
			public bool rangedTargetTime;
			public bool lastMissionId;
			public bool continueSynergonCost;
			public bool continueAscCost;
			public bool loginNetworkResponseTime;
			public bool minClientAmazon;
			public bool amazonUpdateUrl;
			public bool startSpecialMissionId;
			public bool offerWallIOS;
			public bool offerWallAndroid;
			public bool offerWallAmazon;
			public bool missionEventPopupCount;
			public bool boostStoreId;
			public bool disableBank;
			public bool disabledBankText;
			public bool numChancesBetweenBundleOfferImpressions;
			public bool startEventMissionId;
		}

		/// <summary>
		/// Leaves every property at its type default and every __isset flag false. This is the
		/// usual starting point before Read fills the object.
		/// </summary>
		public Config() {
		}

		/// <summary>
		/// Assigns the four required values through their auto-properties and raises no optional
		/// flag. An object built this way writes only fields 1, 2, 10 and 11 until optional setters
		/// are used.
		/// </summary>
		public Config(long version, string assetBundleUrl, string minClientiOS, string minClientAndroid) : this() {
			this.Version = version;
			this.AssetBundleUrl = assetBundleUrl;
			this.MinClientiOS = minClientiOS;
			this.MinClientAndroid = minClientAndroid;
		}

		/// <summary>
		/// Reads one struct from iprot, matching each incoming field on its numeric ID and wire
		/// type together. A field whose ID is unknown or whose type does not match is passed to
		/// TProtocolUtil.Skip, which consumes the whole value so the next field starts at the right
		/// position. Matched values go through the property setters, which raises the __isset flags
		/// for optional fields. Required presence is checked only after ReadStructEnd, so a missing
		/// required field is reported after the entire struct has been consumed.
		/// </summary>
		public void Read (TProtocol iprot)
		{
			// These four locals track the required fields, which have no entries in __isset. They
			// are used only for the checks at the end.
			bool isset_version = false;
			bool isset_assetBundleUrl = false;
			bool isset_minClientiOS = false;
			bool isset_minClientAndroid = false;
			TField field;
			// Pairs with ReadStructEnd below. Between the two calls, every field must be either
			// read or skipped to keep the protocol position correct.
			iprot.ReadStructBegin();
			// Runs until the protocol reports a Stop field. If a field ID appears twice, the later
			// value overwrites the earlier one.
			while (true)
			{
				// Only the wire type and the numeric ID from ReadFieldBegin are used for matching.
				// The field name is never consulted, so compatibility rests on IDs and types
				// alone.
				field = iprot.ReadFieldBegin();
				if (field.Type == TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					// Example: if field 1 arrives as an I32 instead of an I64, it is skipped and
					// isset_version stays false. Read then ends by throwing INVALID_DATA even
					// though a number was present in the stream.
					case 1:
						if (field.Type == TType.I64) {
							Version = iprot.ReadI64();
							isset_version = true;
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == TType.String) {
							AssetBundleUrl = iprot.ReadString();
							isset_assetBundleUrl = true;
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 10:
						if (field.Type == TType.String) {
							MinClientiOS = iprot.ReadString();
							isset_minClientiOS = true;
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 11:
						if (field.Type == TType.String) {
							MinClientAndroid = iprot.ReadString();
							isset_minClientAndroid = true;
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// From here on, all fields are optional. None of them sets a local flag, so
					// their absence never fails the read, and a matching value reaches the
					// property setter, which records it in __isset.
					case 12:
						if (field.Type == TType.String) {
							IosUpdateUrl = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 13:
						if (field.Type == TType.String) {
							AndroidUpdateUrl = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// Example: field 14 sent as a String is skipped. SparkLevelScoreValue keeps
					// whatever it held and its flag is unchanged, so on a fresh object Write later
					// omits field 14.
					case 14:
						if (field.Type == TType.I32) {
							SparkLevelScoreValue = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 15:
						if (field.Type == TType.I32) {
							RedSpark = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 16:
						if (field.Type == TType.I32) {
							GreenSpark = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 17:
						if (field.Type == TType.I32) {
							BlueSpark = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 18:
						if (field.Type == TType.Double) {
							CritRangedMultiplier = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 19:
						if (field.Type == TType.Double) {
							CritMeleeMultiplier = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 20:
						if (field.Type == TType.Double) {
							MaxMeleeCrit = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 21:
						if (field.Type == TType.Double) {
							MaxRangedCrit = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 22:
						if (field.Type == TType.Double) {
							MaxLuck = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 23:
						if (field.Type == TType.Double) {
							MaxHealthBonus = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 24:
						if (field.Type == TType.Double) {
							MaxCoinIncrease = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 25:
						if (field.Type == TType.Double) {
							DashAttackShootDelay = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 26:
						if (field.Type == TType.Double) {
							DashShootDelay = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 27:
						if (field.Type == TType.Double) {
							RangedTargetTime = iprot.ReadDouble();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 28:
						if (field.Type == TType.I32) {
							LastMissionId = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 29:
						if (field.Type == TType.I32) {
							ContinueSynergonCost = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 30:
						if (field.Type == TType.I32) {
							ContinueAscCost = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 31:
						if (field.Type == TType.I32) {
							LoginNetworkResponseTime = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 32:
						if (field.Type == TType.String) {
							MinClientAmazon = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 33:
						if (field.Type == TType.String) {
							AmazonUpdateUrl = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 34:
						if (field.Type == TType.I32) {
							StartSpecialMissionId = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 35:
						if (field.Type == TType.Bool) {
							OfferWallIOS = iprot.ReadBool();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 36:
						if (field.Type == TType.Bool) {
							OfferWallAndroid = iprot.ReadBool();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 37:
						if (field.Type == TType.Bool) {
							OfferWallAmazon = iprot.ReadBool();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 38:
						if (field.Type == TType.I32) {
							MissionEventPopupCount = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 39:
						if (field.Type == TType.I32) {
							BoostStoreId = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 40:
						if (field.Type == TType.Bool) {
							DisableBank = iprot.ReadBool();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 41:
						if (field.Type == TType.String) {
							DisabledBankText = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 42:
						if (field.Type == TType.I32) {
							NumChancesBetweenBundleOfferImpressions = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 43:
						if (field.Type == TType.I32) {
							StartEventMissionId = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// Unknown IDs, including 3 through 9 and anything above 43, are skipped. A
					// stream that carries extra fields therefore still parses.
					default: 
						TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				// Called for every field, whether matched or skipped, so each ReadFieldBegin has
				// its matching end call.
				iprot.ReadFieldEnd();
			}
			// Runs before the required-field checks, so the struct is fully consumed even when one
			// of those checks then throws.
			iprot.ReadStructEnd();
			// Each missing required field raises the same INVALID_DATA exception, carrying no
			// indication of which field was absent. Properties already assigned during the loop
			// keep their new values when this throws.
			if (!isset_version)
				throw new TProtocolException(TProtocolException.INVALID_DATA);
			if (!isset_assetBundleUrl)
				throw new TProtocolException(TProtocolException.INVALID_DATA);
			if (!isset_minClientiOS)
				throw new TProtocolException(TProtocolException.INVALID_DATA);
			if (!isset_minClientAndroid)
				throw new TProtocolException(TProtocolException.INVALID_DATA);
		}

		/// <summary>
		/// Writes the struct in ascending field-ID order. The four required fields go out
		/// unconditionally. Each optional field goes out only when its __isset flag is set and, for
		/// strings, when it is also non-null. The Stop marker comes last. An object filled by Read
		/// therefore writes back the same set of fields it accepted.
		/// </summary>
		public void Write(TProtocol oprot) {
			// The name "Config" is passed to WriteStructBegin. Read never checks any struct name.
			TStruct struc = new TStruct("Config");
			oprot.WriteStructBegin(struc);
			// A single TField instance is reused for every field. Name, Type and ID are all
			// overwritten before each WriteFieldBegin, so any field added here must set all three.
			TField field = new TField();
			field.Name = "version";
			field.Type = TType.I64;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(Version);
			oprot.WriteFieldEnd();
			field.Name = "assetBundleUrl";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(AssetBundleUrl);
			oprot.WriteFieldEnd();
			field.Name = "minClientiOS";
			field.Type = TType.String;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(MinClientiOS);
			oprot.WriteFieldEnd();
			field.Name = "minClientAndroid";
			field.Type = TType.String;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(MinClientAndroid);
			oprot.WriteFieldEnd();
			// Both conditions must hold. A string assigned null still has its flag raised, and a
			// non-null value whose flag was cleared through __isset is treated as absent.
			if (IosUpdateUrl != null && __isset.iosUpdateUrl) {
				field.Name = "iosUpdateUrl";
				field.Type = TType.String;
				field.ID = 12;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(IosUpdateUrl);
				oprot.WriteFieldEnd();
			}
			if (AndroidUpdateUrl != null && __isset.androidUpdateUrl) {
				field.Name = "androidUpdateUrl";
				field.Type = TType.String;
				field.ID = 13;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(AndroidUpdateUrl);
				oprot.WriteFieldEnd();
			}
			// Value-typed fields have no null state, so the flag alone decides. An explicitly set
			// 0 is written as 0, while a never-set field is omitted; a reader sees 0 either way
			// but a different flag.
			if (__isset.sparkLevelScoreValue) {
				field.Name = "sparkLevelScoreValue";
				field.Type = TType.I32;
				field.ID = 14;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(SparkLevelScoreValue);
				oprot.WriteFieldEnd();
			}
			if (__isset.redSpark) {
				field.Name = "redSpark";
				field.Type = TType.I32;
				field.ID = 15;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(RedSpark);
				oprot.WriteFieldEnd();
			}
			if (__isset.greenSpark) {
				field.Name = "greenSpark";
				field.Type = TType.I32;
				field.ID = 16;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(GreenSpark);
				oprot.WriteFieldEnd();
			}
			if (__isset.blueSpark) {
				field.Name = "blueSpark";
				field.Type = TType.I32;
				field.ID = 17;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(BlueSpark);
				oprot.WriteFieldEnd();
			}
			if (__isset.critRangedMultiplier) {
				field.Name = "critRangedMultiplier";
				field.Type = TType.Double;
				field.ID = 18;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(CritRangedMultiplier);
				oprot.WriteFieldEnd();
			}
			if (__isset.critMeleeMultiplier) {
				field.Name = "critMeleeMultiplier";
				field.Type = TType.Double;
				field.ID = 19;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(CritMeleeMultiplier);
				oprot.WriteFieldEnd();
			}
			if (__isset.maxMeleeCrit) {
				field.Name = "maxMeleeCrit";
				field.Type = TType.Double;
				field.ID = 20;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(MaxMeleeCrit);
				oprot.WriteFieldEnd();
			}
			if (__isset.maxRangedCrit) {
				field.Name = "maxRangedCrit";
				field.Type = TType.Double;
				field.ID = 21;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(MaxRangedCrit);
				oprot.WriteFieldEnd();
			}
			if (__isset.maxLuck) {
				field.Name = "maxLuck";
				field.Type = TType.Double;
				field.ID = 22;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(MaxLuck);
				oprot.WriteFieldEnd();
			}
			if (__isset.maxHealthBonus) {
				field.Name = "maxHealthBonus";
				field.Type = TType.Double;
				field.ID = 23;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(MaxHealthBonus);
				oprot.WriteFieldEnd();
			}
			if (__isset.maxCoinIncrease) {
				field.Name = "maxCoinIncrease";
				field.Type = TType.Double;
				field.ID = 24;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(MaxCoinIncrease);
				oprot.WriteFieldEnd();
			}
			if (__isset.dashAttackShootDelay) {
				field.Name = "dashAttackShootDelay";
				field.Type = TType.Double;
				field.ID = 25;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(DashAttackShootDelay);
				oprot.WriteFieldEnd();
			}
			if (__isset.dashShootDelay) {
				field.Name = "dashShootDelay";
				field.Type = TType.Double;
				field.ID = 26;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(DashShootDelay);
				oprot.WriteFieldEnd();
			}
			if (__isset.rangedTargetTime) {
				field.Name = "rangedTargetTime";
				field.Type = TType.Double;
				field.ID = 27;
				oprot.WriteFieldBegin(field);
				oprot.WriteDouble(RangedTargetTime);
				oprot.WriteFieldEnd();
			}
			if (__isset.lastMissionId) {
				field.Name = "lastMissionId";
				field.Type = TType.I32;
				field.ID = 28;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(LastMissionId);
				oprot.WriteFieldEnd();
			}
			if (__isset.continueSynergonCost) {
				field.Name = "continueSynergonCost";
				field.Type = TType.I32;
				field.ID = 29;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(ContinueSynergonCost);
				oprot.WriteFieldEnd();
			}
			if (__isset.continueAscCost) {
				field.Name = "continueAscCost";
				field.Type = TType.I32;
				field.ID = 30;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(ContinueAscCost);
				oprot.WriteFieldEnd();
			}
			if (__isset.loginNetworkResponseTime) {
				field.Name = "loginNetworkResponseTime";
				field.Type = TType.I32;
				field.ID = 31;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(LoginNetworkResponseTime);
				oprot.WriteFieldEnd();
			}
			// Unlike MinClientiOS and MinClientAndroid, which are required and always written,
			// this value follows the optional-string rule of flag plus non-null.
			if (MinClientAmazon != null && __isset.minClientAmazon) {
				field.Name = "minClientAmazon";
				field.Type = TType.String;
				field.ID = 32;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(MinClientAmazon);
				oprot.WriteFieldEnd();
			}
			if (AmazonUpdateUrl != null && __isset.amazonUpdateUrl) {
				field.Name = "amazonUpdateUrl";
				field.Type = TType.String;
				field.ID = 33;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(AmazonUpdateUrl);
				oprot.WriteFieldEnd();
			}
			if (__isset.startSpecialMissionId) {
				field.Name = "startSpecialMissionId";
				field.Type = TType.I32;
				field.ID = 34;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(StartSpecialMissionId);
				oprot.WriteFieldEnd();
			}
			// Bool fields are written whenever their flag is set. An explicitly assigned false is
			// sent, and the reading side then gets its flag raised for it.
			if (__isset.offerWallIOS) {
				field.Name = "offerWallIOS";
				field.Type = TType.Bool;
				field.ID = 35;
				oprot.WriteFieldBegin(field);
				oprot.WriteBool(OfferWallIOS);
				oprot.WriteFieldEnd();
			}
			if (__isset.offerWallAndroid) {
				field.Name = "offerWallAndroid";
				field.Type = TType.Bool;
				field.ID = 36;
				oprot.WriteFieldBegin(field);
				oprot.WriteBool(OfferWallAndroid);
				oprot.WriteFieldEnd();
			}
			if (__isset.offerWallAmazon) {
				field.Name = "offerWallAmazon";
				field.Type = TType.Bool;
				field.ID = 37;
				oprot.WriteFieldBegin(field);
				oprot.WriteBool(OfferWallAmazon);
				oprot.WriteFieldEnd();
			}
			if (__isset.missionEventPopupCount) {
				field.Name = "missionEventPopupCount";
				field.Type = TType.I32;
				field.ID = 38;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(MissionEventPopupCount);
				oprot.WriteFieldEnd();
			}
			if (__isset.boostStoreId) {
				field.Name = "boostStoreId";
				field.Type = TType.I32;
				field.ID = 39;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(BoostStoreId);
				oprot.WriteFieldEnd();
			}
			if (__isset.disableBank) {
				field.Name = "disableBank";
				field.Type = TType.Bool;
				field.ID = 40;
				oprot.WriteFieldBegin(field);
				oprot.WriteBool(DisableBank);
				oprot.WriteFieldEnd();
			}
			if (DisabledBankText != null && __isset.disabledBankText) {
				field.Name = "disabledBankText";
				field.Type = TType.String;
				field.ID = 41;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(DisabledBankText);
				oprot.WriteFieldEnd();
			}
			if (__isset.numChancesBetweenBundleOfferImpressions) {
				field.Name = "numChancesBetweenBundleOfferImpressions";
				field.Type = TType.I32;
				field.ID = 42;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(NumChancesBetweenBundleOfferImpressions);
				oprot.WriteFieldEnd();
			}
			if (__isset.startEventMissionId) {
				field.Name = "startEventMissionId";
				field.Type = TType.I32;
				field.ID = 43;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(StartEventMissionId);
				oprot.WriteFieldEnd();
			}
			// The Stop marker ends the field list, and Read's loop breaks on it. Without it, a
			// reader would keep consuming past the end of this struct.
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}

		/// <summary>
		/// Lists every property in declaration order, regardless of its __isset flag. An unset int
		/// shows 0 and a null string shows nothing after its label. The output cannot tell an unset
		/// field from one explicitly set to its default.
		/// </summary>
		public override string ToString() {
			StringBuilder __sb = new StringBuilder("Config(");
			__sb.Append("Version: ");
			__sb.Append(Version);
			__sb.Append(",AssetBundleUrl: ");
			__sb.Append(AssetBundleUrl);
			__sb.Append(",MinClientiOS: ");
			__sb.Append(MinClientiOS);
			__sb.Append(",MinClientAndroid: ");
			__sb.Append(MinClientAndroid);
			__sb.Append(",IosUpdateUrl: ");
			__sb.Append(IosUpdateUrl);
			__sb.Append(",AndroidUpdateUrl: ");
			__sb.Append(AndroidUpdateUrl);
			__sb.Append(",SparkLevelScoreValue: ");
			__sb.Append(SparkLevelScoreValue);
			__sb.Append(",RedSpark: ");
			__sb.Append(RedSpark);
			__sb.Append(",GreenSpark: ");
			__sb.Append(GreenSpark);
			__sb.Append(",BlueSpark: ");
			__sb.Append(BlueSpark);
			__sb.Append(",CritRangedMultiplier: ");
			// Doubles and bools use StringBuilder's default formatting. Numbers follow the current
			// culture, for example a comma as the decimal separator, and bools print as True or
			// False.
			__sb.Append(CritRangedMultiplier);
			__sb.Append(",CritMeleeMultiplier: ");
			__sb.Append(CritMeleeMultiplier);
			__sb.Append(",MaxMeleeCrit: ");
			__sb.Append(MaxMeleeCrit);
			__sb.Append(",MaxRangedCrit: ");
			__sb.Append(MaxRangedCrit);
			__sb.Append(",MaxLuck: ");
			__sb.Append(MaxLuck);
			__sb.Append(",MaxHealthBonus: ");
			__sb.Append(MaxHealthBonus);
			__sb.Append(",MaxCoinIncrease: ");
			__sb.Append(MaxCoinIncrease);
			__sb.Append(",DashAttackShootDelay: ");
			__sb.Append(DashAttackShootDelay);
			__sb.Append(",DashShootDelay: ");
			__sb.Append(DashShootDelay);
			__sb.Append(",RangedTargetTime: ");
			__sb.Append(RangedTargetTime);
			__sb.Append(",LastMissionId: ");
			__sb.Append(LastMissionId);
			__sb.Append(",ContinueSynergonCost: ");
			__sb.Append(ContinueSynergonCost);
			__sb.Append(",ContinueAscCost: ");
			__sb.Append(ContinueAscCost);
			__sb.Append(",LoginNetworkResponseTime: ");
			__sb.Append(LoginNetworkResponseTime);
			__sb.Append(",MinClientAmazon: ");
			__sb.Append(MinClientAmazon);
			__sb.Append(",AmazonUpdateUrl: ");
			__sb.Append(AmazonUpdateUrl);
			__sb.Append(",StartSpecialMissionId: ");
			__sb.Append(StartSpecialMissionId);
			__sb.Append(",OfferWallIOS: ");
			__sb.Append(OfferWallIOS);
			__sb.Append(",OfferWallAndroid: ");
			__sb.Append(OfferWallAndroid);
			__sb.Append(",OfferWallAmazon: ");
			__sb.Append(OfferWallAmazon);
			__sb.Append(",MissionEventPopupCount: ");
			__sb.Append(MissionEventPopupCount);
			__sb.Append(",BoostStoreId: ");
			__sb.Append(BoostStoreId);
			__sb.Append(",DisableBank: ");
			__sb.Append(DisableBank);
			__sb.Append(",DisabledBankText: ");
			__sb.Append(DisabledBankText);
			__sb.Append(",NumChancesBetweenBundleOfferImpressions: ");
			__sb.Append(NumChancesBetweenBundleOfferImpressions);
			__sb.Append(",StartEventMissionId: ");
			__sb.Append(StartEventMissionId);
			__sb.Append(")");
			return __sb.ToString();
		}

	}

}
