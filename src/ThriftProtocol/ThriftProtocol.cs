/*
 * Defines the message structures exchanged as Thrift structs: rank lookup requests and replies, an
 * empty get request, gifts, an inventory of four keyed maps, leaderboard rows, and login
 * authorization requests and replies. Each of them can serialize itself to and from a TProtocol.
 * Every Read loops over incoming field headers until the Stop marker, dispatches on the numeric
 * field ID, checks the wire type, and assigns through the public property, skipping anything
 * unknown or mistyped. Optional fields are tracked by a per-class Isset struct whose flags the
 * property setters raise, and Write consults those flags to choose which fields go on the wire.
 * Nested structs are read and written by calling their own Read and Write on the same protocol
 * object, so they share its stream position.
 */
namespace ThriftProtocol {
	
/// <summary>
/// Carries one optional 32-bit event ID as field 1. An instance whose EventId was never assigned
/// writes a struct holding only the Stop marker.
/// </summary>
[System.Serializable]
public class GetRankRequest : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
	
	public GetRankRequest(){
	}
	
	/// <summary>
	/// Backing store for EventId. An unset instance still returns 0 here, so only the Isset flag,
	/// not the value, tells whether the field was provided.
	/// </summary>
	private int _eventId;
	
	public int EventId {
		get {
			return _eventId;
		}
		set {
			// The flag is raised on any assignment, including 0, so assigning a default value
			// still marks the field for Write.
			__isset.eventId = true;
			this._eventId = value;
		}
	}
	
	/// <summary>
	/// One flag per optional field. As a value type it starts all false, and because __isset is a
	/// public field, callers can clear a flag directly to drop that field from the next Write.
	/// </summary>
	[System.Serializable]
	public struct Isset {
		public bool eventId;
	}
	
	public Isset __isset;
	
	/// <summary>
	/// Consumes one struct from the protocol, accepting its fields in any order. An unknown ID, or
	/// ID 1 carrying a type other than I32, is passed to TProtocolUtil.Skip, which steps over that
	/// value so the next field header is read from the right position instead of failing.
	/// </summary>
	public void Read (Thrift.Protocol.TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			Thrift.Protocol.TField field = iprot.ReadFieldBegin();
			// ReadFieldBegin reports TType.Stop once the struct has no more fields, and that is
			// the only way this loop ends without an exception.
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == Thrift.Protocol.TType.I32) {
						// Assigning through the property rather than the backing field raises the
						// Isset flag, so a decoded request written back out keeps the field.
						EventId = iprot.ReadI32();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default: 
					Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			// Called after every field, whether handled or skipped, to balance the ReadFieldBegin
			// above.
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Emits the struct header, then field 1 only when its flag is set, then the Stop marker the
	/// reading side relies on to end its loop. Example: after EventId = 7 the output is header,
	/// field(1, I32) 7, Stop; on a fresh instance it is header, Stop.
	/// </summary>
	public void Write(Thrift.Protocol.TProtocol oprot) {
		Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GetRankRequest");
		oprot.WriteStructBegin(struc);
		Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		if (__isset.eventId) {
			field.Name = "eventId";
			field.Type = Thrift.Protocol.TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(EventId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Formats the value regardless of the Isset flag, so an unset EventId prints as 0, giving
	/// "GetRankRequest(EventId: 0)".
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("GetRankRequest(");
		__sb.Append("EventId: ");
		__sb.Append(EventId);
		__sb.Append(")");
		return __sb.ToString();
	}

}

/// <summary>
/// Wraps a single optional LeaderboardEntry as struct field 1.
/// </summary>
[System.Serializable]
public class GetRankResponse : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
	
	public GetRankResponse(){
	}
	
	private LeaderboardEntry _myRankStats;
	
	public LeaderboardEntry MyRankStats {
		get {
			return _myRankStats;
		}
		set {
			__isset.myRankStats = true;
			this._myRankStats = value;
		}
	}
	
	[System.Serializable]
	public struct Isset {
		public bool myRankStats;
	}
	
	public Isset __isset;
	
	/// <summary>
	/// Same loop as the other structs: a field 1 of the Struct type is decoded into a new entry,
	/// and anything else is skipped.
	/// </summary>
	public void Read (Thrift.Protocol.TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			Thrift.Protocol.TField field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
				case 1:
					// A field 1 whose wire type is not Struct is skipped, leaving MyRankStats and
					// its flag untouched.
					if (field.Type == Thrift.Protocol.TType.Struct) {
						// The new entry is stored before its Read runs. If the nested Read throws,
						// MyRankStats already holds a partly filled entry and its flag is already
						// set.
						MyRankStats = new LeaderboardEntry();
						MyRankStats.Read(iprot);
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default: 
					Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(Thrift.Protocol.TProtocol oprot) {
		Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GetRankResponse");
		oprot.WriteStructBegin(struc);
		Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		// Both the flag and a non-null value are required. Assigning null raises the flag, but the
		// field is still omitted rather than written as an empty struct.
		if (__isset.myRankStats) {
			if (MyRankStats != null) {
				field.Name = "myRankStats";
				field.Type = Thrift.Protocol.TType.Struct;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				// The nested entry writes its own header, fields and Stop between this field's
				// begin and end calls.
				MyRankStats.Write(oprot);
				oprot.WriteFieldEnd();
			}
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("GetRankResponse(");
		__sb.Append("MyRankStats: ");
		// A null entry prints as <null>; otherwise the entry's own ToString is embedded.
		__sb.Append(MyRankStats== null ? "<null>" : MyRankStats.ToString());
		__sb.Append(")");
		return __sb.ToString();
	}

}

/// <summary>
/// Has no fields at all; it serializes as a bare struct header followed by Stop.
/// </summary>
[System.Serializable]
public class GetRequest : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
	
	public GetRequest(){
	}
	
	public void Read (Thrift.Protocol.TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			Thrift.Protocol.TField field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			// With no cases, every incoming field, whatever its ID or type, is skipped, so a
			// message carrying extra fields is still accepted.
			switch (field.ID)
			{
				default: 
					Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(Thrift.Protocol.TProtocol oprot) {
		Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GetRequest");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("GetRequest(");
		__sb.Append(")");
		return __sb.ToString();
	}

}

/// <summary>
/// Describes a gift with eight optional fields: strings at IDs 1, 5 and 6, an ItemType enum carried
/// as I32 at ID 2, I32 values at IDs 3 and 4, and I64 values at IDs 7 and 8.
/// </summary>
[System.Serializable]
public class Gift : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
	
	public Gift(){
	}
	
	private string _instanceId;
	
	public string InstanceId {
		get {
			return _instanceId;
		}
		set {
			__isset.instanceId = true;
			this._instanceId = value;
		}
	}
	
	private ItemType _itemType;
	
	public ItemType ItemType {
		get {
			return _itemType;
		}
		set {
			__isset.itemType = true;
			this._itemType = value;
		}
	}
	
	private int _itemId;
	
	public int ItemId {
		get {
			return _itemId;
		}
		set {
			__isset.itemId = true;
			this._itemId = value;
		}
	}
	
	private int _quantity;
	
	public int Quantity {
		get {
			return _quantity;
		}
		set {
			__isset.quantity = true;
			this._quantity = value;
		}
	}
	
	private string _descriptionText;
	
	public string DescriptionText {
		get {
			return _descriptionText;
		}
		set {
			__isset.descriptionText = true;
			this._descriptionText = value;
		}
	}
	
	private string _messageText;
	
	public string MessageText {
		get {
			return _messageText;
		}
		set {
			__isset.messageText = true;
			this._messageText = value;
		}
	}
	
	private long _createdAt;
	
	public long CreatedAt {
		get {
			return _createdAt;
		}
		set {
			__isset.createdAt = true;
			this._createdAt = value;
		}
	}
	
	private long _expireAt;
	
	public long ExpireAt {
		get {
			return _expireAt;
		}
		set {
			__isset.expireAt = true;
			this._expireAt = value;
		}
	}
	
	/// <summary>
	/// Eight flags matching the eight properties. Each one is raised only by its own setter or by a
	/// direct write to __isset.
	/// </summary>
	[System.Serializable]
	public struct Isset {
		public bool instanceId;
		public bool itemType;
		public bool itemId;
		public bool quantity;
		public bool descriptionText;
		public bool messageText;
		public bool createdAt;
		public bool expireAt;
	}
	
	public Isset __isset;
	
	/// <summary>
	/// Reads fields in any order. For IDs 1 to 8 the wire type must match the expected one; on a
	/// mismatch the value is skipped and that property and its flag stay as they were.
	/// </summary>
	public void Read (Thrift.Protocol.TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			Thrift.Protocol.TField field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == Thrift.Protocol.TType.String) {
						InstanceId = iprot.ReadString();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == Thrift.Protocol.TType.I32) {
						// The int is cast to ItemType without validation, so a number matching no
						// declared ItemType member is still stored and later written back
						// unchanged.
						ItemType = (ItemType)iprot.ReadI32();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == Thrift.Protocol.TType.I32) {
						ItemId = iprot.ReadI32();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == Thrift.Protocol.TType.I32) {
						Quantity = iprot.ReadI32();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == Thrift.Protocol.TType.String) {
						DescriptionText = iprot.ReadString();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == Thrift.Protocol.TType.String) {
						MessageText = iprot.ReadString();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					// CreatedAt and ExpireAt need the I64 wire type. An I32 arriving under ID 7 or
					// 8 is skipped rather than widened.
					if (field.Type == Thrift.Protocol.TType.I64) {
						CreatedAt = iprot.ReadI64();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == Thrift.Protocol.TType.I64) {
						ExpireAt = iprot.ReadI64();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default: 
					Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Writes flagged fields in ascending ID order. The string fields also need a non-null value,
	/// while the value-type fields are written whenever flagged. Example: a Gift with only ItemId =
	/// 12 and Quantity = 3 set produces fields 3 and 4, then Stop.
	/// </summary>
	public void Write(Thrift.Protocol.TProtocol oprot) {
		Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Gift");
		oprot.WriteStructBegin(struc);
		// One TField instance is reused for every field. Each block overwrites Name, Type and ID
		// before WriteFieldBegin, so any added block must set all three.
		Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		if (__isset.instanceId) {
			if (InstanceId != null) {
				field.Name = "instanceId";
				field.Type = Thrift.Protocol.TType.String;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(InstanceId);
				oprot.WriteFieldEnd();
			}
		}
		if (__isset.itemType) {
			field.Name = "itemType";
			field.Type = Thrift.Protocol.TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			// The enum goes out as its underlying integer through this cast, mirroring the cast in
			// Read.
			oprot.WriteI32((int)ItemType);
			oprot.WriteFieldEnd();
		}
		if (__isset.itemId) {
			field.Name = "itemId";
			field.Type = Thrift.Protocol.TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(ItemId);
			oprot.WriteFieldEnd();
		}
		if (__isset.quantity) {
			field.Name = "quantity";
			field.Type = Thrift.Protocol.TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(Quantity);
			oprot.WriteFieldEnd();
		}
		if (__isset.descriptionText) {
			if (DescriptionText != null) {
				field.Name = "descriptionText";
				field.Type = Thrift.Protocol.TType.String;
				field.ID = 5;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(DescriptionText);
				oprot.WriteFieldEnd();
			}
		}
		if (__isset.messageText) {
			if (MessageText != null) {
				field.Name = "messageText";
				field.Type = Thrift.Protocol.TType.String;
				field.ID = 6;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(MessageText);
				oprot.WriteFieldEnd();
			}
		}
		if (__isset.createdAt) {
			field.Name = "createdAt";
			field.Type = Thrift.Protocol.TType.I64;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(CreatedAt);
			oprot.WriteFieldEnd();
		}
		if (__isset.expireAt) {
			field.Name = "expireAt";
			field.Type = Thrift.Protocol.TType.I64;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(ExpireAt);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Lists all eight values in ID order and ignores the flags. A null string appends nothing, so
	/// an unset InstanceId appears as "InstanceId: ,".
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("Gift(");
		__sb.Append("InstanceId: ");
		__sb.Append(InstanceId);
		__sb.Append(",ItemType: ");
		__sb.Append(ItemType);
		__sb.Append(",ItemId: ");
		__sb.Append(ItemId);
		__sb.Append(",Quantity: ");
		__sb.Append(Quantity);
		__sb.Append(",DescriptionText: ");
		__sb.Append(DescriptionText);
		__sb.Append(",MessageText: ");
		__sb.Append(MessageText);
		__sb.Append(",CreatedAt: ");
		__sb.Append(CreatedAt);
		__sb.Append(",ExpireAt: ");
		__sb.Append(ExpireAt);
		__sb.Append(")");
		return __sb.ToString();
	}

}

/// <summary>
/// Holds four required maps from string keys to Character, Armor, MeleeWeapon and RangedWeapon
/// structs, at field IDs 1 through 4. It has no Isset struct; presence is enforced only inside
/// Read.
/// </summary>
[System.Serializable]
public class Inventory : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
	
	public Inventory() {
	}
	
	/// <summary>
	/// Stores the given dictionaries by reference, so afterwards the caller and this instance share
	/// the same dictionary objects.
	/// </summary>
	public Inventory(System.Collections.Generic.Dictionary<string, Character> characterMap, System.Collections.Generic.Dictionary<string, Armor> armorMap, System.Collections.Generic.Dictionary<string, MeleeWeapon> meleeWeaponMap, System.Collections.Generic.Dictionary<string, RangedWeapon> rangedWeaponMap)
		: this() {
		this.CharacterMap = characterMap;
		this.ArmorMap = armorMap;
		this.MeleeWeaponMap = meleeWeaponMap;
		this.RangedWeaponMap = rangedWeaponMap;
	}
	
	public System.Collections.Generic.Dictionary<string, Character> CharacterMap { get; set; }
	
	public System.Collections.Generic.Dictionary<string, Armor> ArmorMap { get; set; }
	
	public System.Collections.Generic.Dictionary<string, MeleeWeapon> MeleeWeaponMap { get; set; }
	
	public System.Collections.Generic.Dictionary<string, RangedWeapon> RangedWeaponMap { get; set; }
	
	/// <summary>
	/// Uses locals to track whether each of the four maps arrived with the Map wire type. After the
	/// whole struct is consumed, it throws TProtocolException with INVALID_DATA if any map did not
	/// arrive.
	/// </summary>
	public void Read (Thrift.Protocol.TProtocol iprot)
	{
		bool isset_characterMap = false;
		bool isset_armorMap = false;
		bool isset_meleeWeaponMap = false;
		bool isset_rangedWeaponMap = false;
		iprot.ReadStructBegin();
		while (true)
		{
			Thrift.Protocol.TField field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == Thrift.Protocol.TType.Map) {
						{
							// A fresh dictionary replaces whatever CharacterMap held, so if field
							// 1 appears twice, only the last occurrence survives.
							CharacterMap = new System.Collections.Generic.Dictionary<string, Character>();
							Thrift.Protocol.TMap _map0 = iprot.ReadMapBegin();
							// Runs exactly the count given in the map header. Each pair is a
							// string key followed by a nested struct, which the new value reads
							// itself.
							for( int _i1 = 0; _i1 < _map0.Count; ++_i1)
							{
								string _key2;
								Character _val3;
								_key2 = iprot.ReadString();
								_val3 = new Character();
								_val3.Read(iprot);
								// Indexer assignment lets a key repeated within one map overwrite
								// the earlier value, where Add would throw.
								CharacterMap[_key2] = _val3;
							}
							iprot.ReadMapEnd();
						}
						isset_characterMap = true;
					} else { 
						// A field 1 of the wrong type is skipped and isset_characterMap stays
						// false, which leads to the exception after the loop.
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == Thrift.Protocol.TType.Map) {
						{
							ArmorMap = new System.Collections.Generic.Dictionary<string, Armor>();
							Thrift.Protocol.TMap _map4 = iprot.ReadMapBegin();
							for( int _i5 = 0; _i5 < _map4.Count; ++_i5)
							{
								string _key6;
								Armor _val7;
								_key6 = iprot.ReadString();
								_val7 = new Armor();
								_val7.Read(iprot);
								ArmorMap[_key6] = _val7;
							}
							iprot.ReadMapEnd();
						}
						isset_armorMap = true;
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == Thrift.Protocol.TType.Map) {
						{
							MeleeWeaponMap = new System.Collections.Generic.Dictionary<string, MeleeWeapon>();
							Thrift.Protocol.TMap _map8 = iprot.ReadMapBegin();
							for( int _i9 = 0; _i9 < _map8.Count; ++_i9)
							{
								string _key10;
								MeleeWeapon _val11;
								_key10 = iprot.ReadString();
								_val11 = new MeleeWeapon();
								_val11.Read(iprot);
								MeleeWeaponMap[_key10] = _val11;
							}
							iprot.ReadMapEnd();
						}
						isset_meleeWeaponMap = true;
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == Thrift.Protocol.TType.Map) {
						{
							RangedWeaponMap = new System.Collections.Generic.Dictionary<string, RangedWeapon>();
							Thrift.Protocol.TMap _map12 = iprot.ReadMapBegin();
							for( int _i13 = 0; _i13 < _map12.Count; ++_i13)
							{
								string _key14;
								RangedWeapon _val15;
								_key14 = iprot.ReadString();
								_val15 = new RangedWeapon();
								_val15.Read(iprot);
								RangedWeaponMap[_key14] = _val15;
							}
							iprot.ReadMapEnd();
						}
						isset_rangedWeaponMap = true;
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default: 
					Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
		// These checks run after ReadStructEnd, so the whole struct is consumed before it is
		// rejected. A single missing or mistyped map is enough to throw.
		if (!isset_characterMap){
			throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
		}
		if (!isset_armorMap){
			throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
		}
		if (!isset_meleeWeaponMap){
			throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
		}
		if (!isset_rangedWeaponMap){
			throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
		}
	}

	/// <summary>
	/// Writes all four maps unconditionally. Each gets a String-to-Struct map header carrying the
	/// dictionary's Count, then every key followed by its value's own serialization. Every map
	/// property must be non-null, since Count and Keys are read from it directly. Example: a
	/// CharacterMap with 2 entries writes a header with count 2, then two key/value pairs; an empty
	/// map writes count 0 and no pairs.
	/// </summary>
	public void Write(Thrift.Protocol.TProtocol oprot) {
		Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Inventory");
		oprot.WriteStructBegin(struc);
		Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		field.Name = "characterMap";
		field.Type = Thrift.Protocol.TType.Map;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, CharacterMap.Count));
		foreach (string _iter16 in CharacterMap.Keys)
		{
			oprot.WriteString(_iter16);
			// Looking each value up by its key inside the Keys loop writes the value immediately
			// after its key, the key-then-value order Read expects.
			CharacterMap[_iter16].Write(oprot);
		}
		oprot.WriteMapEnd();
		oprot.WriteFieldEnd();
		field.Name = "armorMap";
		field.Type = Thrift.Protocol.TType.Map;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, ArmorMap.Count));
		foreach (string _iter17 in ArmorMap.Keys)
		{
			oprot.WriteString(_iter17);
			ArmorMap[_iter17].Write(oprot);
		}
		oprot.WriteMapEnd();
		oprot.WriteFieldEnd();
		field.Name = "meleeWeaponMap";
		field.Type = Thrift.Protocol.TType.Map;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, MeleeWeaponMap.Count));
		foreach (string _iter18 in MeleeWeaponMap.Keys)
		{
			oprot.WriteString(_iter18);
			MeleeWeaponMap[_iter18].Write(oprot);
		}
		oprot.WriteMapEnd();
		oprot.WriteFieldEnd();
		field.Name = "rangedWeaponMap";
		field.Type = Thrift.Protocol.TType.Map;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, RangedWeaponMap.Count));
		foreach (string _iter19 in RangedWeaponMap.Keys)
		{
			oprot.WriteString(_iter19);
			RangedWeaponMap[_iter19].Write(oprot);
		}
		oprot.WriteMapEnd();
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Appends each dictionary object itself, which for a Dictionary yields its type name rather
	/// than its entries.
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("Inventory(");
		__sb.Append("CharacterMap: ");
		__sb.Append(CharacterMap);
		__sb.Append(",ArmorMap: ");
		__sb.Append(ArmorMap);
		__sb.Append(",MeleeWeaponMap: ");
		__sb.Append(MeleeWeaponMap);
		__sb.Append(",RangedWeaponMap: ");
		__sb.Append(RangedWeaponMap);
		__sb.Append(")");
		return __sb.ToString();
	}

}

/// <summary>
/// Six optional fields: Nickname (1) and ProfilePicUrl (6) as strings, and MaxLevelCharacterId,
/// CharacterLevel, Rank and Points as I32 fields 2 to 5. It is used as the nested struct inside
/// GetRankResponse.
/// </summary>
[System.Serializable]
public class LeaderboardEntry : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
	
	public LeaderboardEntry(){
	}
	
	private string _nickname;
	
	public string Nickname {
		get {
			return _nickname;
		}
		set {
			__isset.nickname = true;
			this._nickname = value;
		}
	}
	
	private int _maxLevelCharacterId;
	
	public int MaxLevelCharacterId {
		get {
			return _maxLevelCharacterId;
		}
		set {
			__isset.maxLevelCharacterId = true;
			this._maxLevelCharacterId = value;
		}
	}
	
	private int _characterLevel;
	
	public int CharacterLevel {
		get {
			return _characterLevel;
		}
		set {
			__isset.characterLevel = true;
			this._characterLevel = value;
		}
	}
	
	private int _rank;
	
	public int Rank {
		get {
			return _rank;
		}
		set {
			__isset.rank = true;
			this._rank = value;
		}
	}
	
	private int _points;
	
	public int Points {
		get {
			return _points;
		}
		set {
			__isset.points = true;
			this._points = value;
		}
	}
	
	private string _profilePicUrl;
	
	public string ProfilePicUrl {
		get {
			return _profilePicUrl;
		}
		set {
			__isset.profilePicUrl = true;
			this._profilePicUrl = value;
		}
	}
	
	/// <summary>
	/// Six flags, one per property, each raised by that property's setter during construction or
	/// Read.
	/// </summary>
	[System.Serializable]
	public struct Isset {
		public bool nickname;
		public bool maxLevelCharacterId;
		public bool characterLevel;
		public bool rank;
		public bool points;
		public bool profilePicUrl;
	}
	
	public Isset __isset;
	
	/// <summary>
	/// Accepts fields in any order, skips unknown IDs and mistyped values, and raises the flags
	/// through the setters so that presence survives a re-encode.
	/// </summary>
	public void Read (Thrift.Protocol.TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			Thrift.Protocol.TField field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == Thrift.Protocol.TType.String) {
						Nickname = iprot.ReadString();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == Thrift.Protocol.TType.I32) {
						MaxLevelCharacterId = iprot.ReadI32();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == Thrift.Protocol.TType.I32) {
						CharacterLevel = iprot.ReadI32();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == Thrift.Protocol.TType.I32) {
						Rank = iprot.ReadI32();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == Thrift.Protocol.TType.I32) {
						Points = iprot.ReadI32();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == Thrift.Protocol.TType.String) {
						ProfilePicUrl = iprot.ReadString();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default: 
					Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Example: an entry with Nickname = null, Rank = 3 and Points = 150 assigned writes only
	/// fields 4 and 5, because the null nickname is dropped despite its flag.
	/// </summary>
	public void Write(Thrift.Protocol.TProtocol oprot) {
		Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LeaderboardEntry");
		oprot.WriteStructBegin(struc);
		Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		if (__isset.nickname) {
			if (Nickname != null) {
				field.Name = "nickname";
				field.Type = Thrift.Protocol.TType.String;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(Nickname);
				oprot.WriteFieldEnd();
			}
		}
		if (__isset.maxLevelCharacterId) {
			field.Name = "maxLevelCharacterId";
			field.Type = Thrift.Protocol.TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(MaxLevelCharacterId);
			oprot.WriteFieldEnd();
		}
		if (__isset.characterLevel) {
			field.Name = "characterLevel";
			field.Type = Thrift.Protocol.TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(CharacterLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.rank) {
			field.Name = "rank";
			field.Type = Thrift.Protocol.TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(Rank);
			oprot.WriteFieldEnd();
		}
		if (__isset.points) {
			field.Name = "points";
			field.Type = Thrift.Protocol.TType.I32;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(Points);
			oprot.WriteFieldEnd();
		}
		if (__isset.profilePicUrl) {
			if (ProfilePicUrl != null) {
				field.Name = "profilePicUrl";
				field.Type = Thrift.Protocol.TType.String;
				field.ID = 6;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(ProfilePicUrl);
				oprot.WriteFieldEnd();
			}
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Prints every field in ID order whether or not it was set. Unset integers show as 0 and null
	/// strings as nothing.
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("LeaderboardEntry(");
		__sb.Append("Nickname: ");
		__sb.Append(Nickname);
		__sb.Append(",MaxLevelCharacterId: ");
		__sb.Append(MaxLevelCharacterId);
		__sb.Append(",CharacterLevel: ");
		__sb.Append(CharacterLevel);
		__sb.Append(",Rank: ");
		__sb.Append(Rank);
		__sb.Append(",Points: ");
		__sb.Append(Points);
		__sb.Append(",ProfilePicUrl: ");
		__sb.Append(ProfilePicUrl);
		__sb.Append(")");
		return __sb.ToString();
	}

}

/// <summary>
/// Combines a required string, OauthVerifier (field 1), which is a plain auto-property without a
/// flag, with an optional string, FbToken (field 2), which is tracked in Isset.
/// </summary>
[System.Serializable]
public class LoginAuthorizeRequest : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
	
	public LoginAuthorizeRequest() {
	}
	
	/// <summary>
	/// Takes only the required value; FbToken stays unflagged until it is assigned.
	/// </summary>
	public LoginAuthorizeRequest(string oauthVerifier)
		: this() {
		this.OauthVerifier = oauthVerifier;
	}
	
	/// <summary>
	/// Has no Isset entry: Write always emits this field, and Read enforces its presence with a
	/// local flag.
	/// </summary>
	public string OauthVerifier { get; set; }
	
	private string _fbToken;
	
	public string FbToken {
		get {
			return _fbToken;
		}
		set {
			__isset.fbToken = true;
			this._fbToken = value;
		}
	}
	
	[System.Serializable]
	public struct Isset {
		public bool fbToken;
	}
	
	public Isset __isset;
	
	public void Read (Thrift.Protocol.TProtocol iprot)
	{
		// Local presence flag for the required field, set only when field 1 arrives with the
		// String type.
		bool isset_oauthVerifier = false;
		iprot.ReadStructBegin();
		while (true)
		{
			Thrift.Protocol.TField field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == Thrift.Protocol.TType.String) {
						OauthVerifier = iprot.ReadString();
						isset_oauthVerifier = true;
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == Thrift.Protocol.TType.String) {
						FbToken = iprot.ReadString();
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default: 
					Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
		// A message lacking a String field 1 is rejected with INVALID_DATA, even if FbToken was
		// read successfully.
		if (!isset_oauthVerifier){
			throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
		}
	}

	public void Write(Thrift.Protocol.TProtocol oprot) {
		Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LoginAuthorizeRequest");
		oprot.WriteStructBegin(struc);
		Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		// Field 1 is written with no flag or null check, unlike FbToken below.
		field.Name = "oauthVerifier";
		field.Type = Thrift.Protocol.TType.String;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(OauthVerifier);
		oprot.WriteFieldEnd();
		// FbToken is written only when flagged and non-null, so assigning null to it omits field
		// 2.
		if (__isset.fbToken) {
			if (FbToken != null) {
				field.Name = "fbToken";
				field.Type = Thrift.Protocol.TType.String;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(FbToken);
				oprot.WriteFieldEnd();
			}
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Shows both strings and ignores the FbToken flag; a null value appends nothing after its
	/// label.
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("LoginAuthorizeRequest(");
		__sb.Append("OauthVerifier: ");
		__sb.Append(OauthVerifier);
		__sb.Append(",FbToken: ");
		__sb.Append(FbToken);
		__sb.Append(")");
		return __sb.ToString();
	}

}

/// <summary>
/// Wraps one optional UserProfile struct as field 1, handled the same way GetRankResponse handles
/// its entry.
/// </summary>
[System.Serializable]
public class LoginAuthorizeResponse : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase {
	
	public LoginAuthorizeResponse(){
	}
	
	private UserProfile _userProfile;
	
	public UserProfile UserProfile {
		get {
			return _userProfile;
		}
		set {
			__isset.userProfile = true;
			this._userProfile = value;
		}
	}
	
	[System.Serializable]
	public struct Isset {
		public bool userProfile;
	}
	
	public Isset __isset;
	
	public void Read (Thrift.Protocol.TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			Thrift.Protocol.TField field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == Thrift.Protocol.TType.Struct) {
						// The profile is stored before it is read, so a failing nested Read leaves
						// a partly filled profile with the flag already set.
						UserProfile = new UserProfile();
						UserProfile.Read(iprot);
					} else { 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default: 
					Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(Thrift.Protocol.TProtocol oprot) {
		Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LoginAuthorizeResponse");
		oprot.WriteStructBegin(struc);
		Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		// The field is omitted when unflagged or when the flagged value is null; only then is the
		// Stop marker the struct's sole content.
		if (__isset.userProfile) {
			if (UserProfile != null) {
				field.Name = "userProfile";
				field.Type = Thrift.Protocol.TType.Struct;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				UserProfile.Write(oprot);
				oprot.WriteFieldEnd();
			}
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("LoginAuthorizeResponse(");
		__sb.Append("UserProfile: ");
		// A null profile prints as <null>; otherwise the profile's own ToString is embedded.
		__sb.Append(UserProfile== null ? "<null>" : UserProfile.ToString());
		__sb.Append(")");
		return __sb.ToString();
	}

}

}
