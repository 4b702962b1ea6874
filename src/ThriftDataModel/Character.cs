/*
 * Holds one character record of 32 fields and converts it to and from the Thrift wire format
 * through a TProtocol. Every property setter raises a matching flag in the shared __isset struct
 * before storing the value, so the flags record which fields were ever assigned, whether by caller
 * code or by Read. Read walks the incoming fields by numeric ID until the stop marker and assigns
 * through those same setters. Write then emits, in ascending ID order, only the fields whose flag
 * is raised, and string fields only when they are also non-null. ToString ignores the flags and
 * prints every property.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  /// <summary>
  /// Implements TBase so Thrift code that works on structs through Read and Write can handle it.
  /// Its state is the 32 backing fields plus the __isset flags, and Write only reflects an
  /// assignment when both were changed together through a property.
  /// </summary>
  [Serializable]
  public class Character : TAbstractBase, TBase
  {
    /// <summary>
    /// Each backing field has a flag of the same name in __isset, and only the property setter
    /// keeps the two in step; code inside the class that wrote a backing field directly would
    /// change the value without marking it for Write.
    /// </summary>
    private int _characterId;
    public int CharacterId
    {
      get
      {
        return _characterId;
      }
      // The flag is raised on every assignment, including one that stores the default: after
      // CharacterId = 0 the flag is true and Write emits field 1 with value 0, whereas a
      // never-assigned CharacterId, also 0, is left out.
      set
      {
        __isset.characterId = true;
        this._characterId = value;
      }
    }

    private string _characterName;
    public string CharacterName
    {
      get
      {
        return _characterName;
      }
      // For string properties, assigning null still raises the flag, yet Write also requires a
      // non-null value, so CharacterName = null leaves field 2 out of the output even though
      // __isset.characterName is true.
      set
      {
        __isset.characterName = true;
        this._characterName = value;
      }
    }

    private string _portrait;
    public string Portrait
    {
      get
      {
        return _portrait;
      }
      set
      {
        __isset.portrait = true;
        this._portrait = value;
      }
    }

    private int _bundleId;
    public int BundleId
    {
      get
      {
        return _bundleId;
      }
      set
      {
        __isset.bundleId = true;
        this._bundleId = value;
      }
    }

    private string _audioType;
    public string AudioType
    {
      get
      {
        return _audioType;
      }
      set
      {
        __isset.audioType = true;
        this._audioType = value;
      }
    }

    private int _costItemId;
    public int CostItemId
    {
      get
      {
        return _costItemId;
      }
      set
      {
        __isset.costItemId = true;
        this._costItemId = value;
      }
    }

    private int _costCount;
    public int CostCount
    {
      get
      {
        return _costCount;
      }
      set
      {
        __isset.costCount = true;
        this._costCount = value;
      }
    }

    /// <summary>
    /// CostItemId2 and CostCount2 are separate fields with their own flags and wire IDs 8 and 9;
    /// assigning one does not mark the other, and neither touches CostItemId or CostCount.
    /// </summary>
    private int _costItemId2;
    public int CostItemId2
    {
      get
      {
        return _costItemId2;
      }
      set
      {
        __isset.costItemId2 = true;
        this._costItemId2 = value;
      }
    }

    private int _costCount2;
    public int CostCount2
    {
      get
      {
        return _costCount2;
      }
      set
      {
        __isset.costCount2 = true;
        this._costCount2 = value;
      }
    }

    /// <summary>
    /// Double fields accept any double, including NaN or infinities; no range is checked here, and
    /// Write passes the stored value straight to WriteDouble.
    /// </summary>
    private double _luck;
    public double Luck
    {
      get
      {
        return _luck;
      }
      set
      {
        __isset.luck = true;
        this._luck = value;
      }
    }

    private double _meleeCrit;
    public double MeleeCrit
    {
      get
      {
        return _meleeCrit;
      }
      set
      {
        __isset.meleeCrit = true;
        this._meleeCrit = value;
      }
    }

    private double _rangedCrit;
    public double RangedCrit
    {
      get
      {
        return _rangedCrit;
      }
      set
      {
        __isset.rangedCrit = true;
        this._rangedCrit = value;
      }
    }

    /// <summary>
    /// Kept as an opaque string: this class neither parses nor validates it, it only stores it and
    /// transmits it under ID 13.
    /// </summary>
    private string _strictArmorFiltering;
    public string StrictArmorFiltering
    {
      get
      {
        return _strictArmorFiltering;
      }
      set
      {
        __isset.strictArmorFiltering = true;
        this._strictArmorFiltering = value;
      }
    }

    private string _strictRangedFiltering;
    public string StrictRangedFiltering
    {
      get
      {
        return _strictRangedFiltering;
      }
      set
      {
        __isset.strictRangedFiltering = true;
        this._strictRangedFiltering = value;
      }
    }

    private string _strictMeleeFiltering;
    public string StrictMeleeFiltering
    {
      get
      {
        return _strictMeleeFiltering;
      }
      set
      {
        __isset.strictMeleeFiltering = true;
        this._strictMeleeFiltering = value;
      }
    }

    private double _carAcceleration;
    public double CarAcceleration
    {
      get
      {
        return _carAcceleration;
      }
      set
      {
        __isset.carAcceleration = true;
        this._carAcceleration = value;
      }
    }

    private double _carSpeed;
    public double CarSpeed
    {
      get
      {
        return _carSpeed;
      }
      set
      {
        __isset.carSpeed = true;
        this._carSpeed = value;
      }
    }

    private int _defaultArmorId;
    public int DefaultArmorId
    {
      get
      {
        return _defaultArmorId;
      }
      set
      {
        __isset.defaultArmorId = true;
        this._defaultArmorId = value;
      }
    }

    private int _defaultMeleeId;
    public int DefaultMeleeId
    {
      get
      {
        return _defaultMeleeId;
      }
      set
      {
        __isset.defaultMeleeId = true;
        this._defaultMeleeId = value;
      }
    }

    private int _defaultRangedId;
    public int DefaultRangedId
    {
      get
      {
        return _defaultRangedId;
      }
      set
      {
        __isset.defaultRangedId = true;
        this._defaultRangedId = value;
      }
    }

    private string _edgeDescription;
    public string EdgeDescription
    {
      get
      {
        return _edgeDescription;
      }
      set
      {
        __isset.edgeDescription = true;
        this._edgeDescription = value;
      }
    }

    /// <summary>
    /// ForwardSpeed and LateralSpeed travel as I32, unlike the double-valued CarSpeed and
    /// CarAcceleration; a sender that puts a Double under ID 22 or 23 has that field skipped by
    /// Read.
    /// </summary>
    private int _forwardSpeed;
    public int ForwardSpeed
    {
      get
      {
        return _forwardSpeed;
      }
      set
      {
        __isset.forwardSpeed = true;
        this._forwardSpeed = value;
      }
    }

    private int _lateralSpeed;
    public int LateralSpeed
    {
      get
      {
        return _lateralSpeed;
      }
      set
      {
        __isset.lateralSpeed = true;
        this._lateralSpeed = value;
      }
    }

    private int _pickupRadius;
    public int PickupRadius
    {
      get
      {
        return _pickupRadius;
      }
      set
      {
        __isset.pickupRadius = true;
        this._pickupRadius = value;
      }
    }

    /// <summary>
    /// Because the flag tracks assignment rather than value, HiddenWhileLocked = false is written
    /// as an explicit false field 25, while a never-assigned instance omits field 25 and a Read of
    /// that output leaves the flag false.
    /// </summary>
    private bool _hiddenWhileLocked;
    public bool HiddenWhileLocked
    {
      get
      {
        return _hiddenWhileLocked;
      }
      set
      {
        __isset.hiddenWhileLocked = true;
        this._hiddenWhileLocked = value;
      }
    }

    private bool _altMeleeAttackEnabled;
    public bool AltMeleeAttackEnabled
    {
      get
      {
        return _altMeleeAttackEnabled;
      }
      set
      {
        __isset.altMeleeAttackEnabled = true;
        this._altMeleeAttackEnabled = value;
      }
    }

    private double _altMeleeDamage;
    public double AltMeleeDamage
    {
      get
      {
        return _altMeleeDamage;
      }
      set
      {
        __isset.altMeleeDamage = true;
        this._altMeleeDamage = value;
      }
    }

    private bool _altRangedAttackEnabled;
    public bool AltRangedAttackEnabled
    {
      get
      {
        return _altRangedAttackEnabled;
      }
      set
      {
        __isset.altRangedAttackEnabled = true;
        this._altRangedAttackEnabled = value;
      }
    }

    private double _altRangedDamage;
    public double AltRangedDamage
    {
      get
      {
        return _altRangedDamage;
      }
      set
      {
        __isset.altRangedDamage = true;
        this._altRangedDamage = value;
      }
    }

    private double _altToMeleeFactor;
    public double AltToMeleeFactor
    {
      get
      {
        return _altToMeleeFactor;
      }
      set
      {
        __isset.altToMeleeFactor = true;
        this._altToMeleeFactor = value;
      }
    }

    private double _dashDuration;
    public double DashDuration
    {
      get
      {
        return _dashDuration;
      }
      set
      {
        __isset.dashDuration = true;
        this._dashDuration = value;
      }
    }

    /// <summary>
    /// Stored as a raw int with no range or enumeration check; whatever value is assigned is
    /// written unchanged as field 32.
    /// </summary>
    private int _obstacleBehavior;
    public int ObstacleBehavior
    {
      get
      {
        return _obstacleBehavior;
      }
      set
      {
        __isset.obstacleBehavior = true;
        this._obstacleBehavior = value;
      }
    }


    /// <summary>
    /// Public and mutable, so callers can clear a flag to drop a field from Write without changing
    /// its value. Read only ever raises flags and never clears them.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// One bool per property, named after the wire field name that Write uses. Being a struct, all
    /// its members start false, and copying __isset copies the flags themselves rather than a
    /// reference.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool characterId;
      public bool characterName;
      public bool portrait;
      public bool bundleId;
      public bool audioType;
      public bool costItemId;
      public bool costCount;
      public bool costItemId2;
      public bool costCount2;
      public bool luck;
      public bool meleeCrit;
      public bool rangedCrit;
      public bool strictArmorFiltering;
      public bool strictRangedFiltering;
      public bool strictMeleeFiltering;
      public bool carAcceleration;
      public bool carSpeed;
      public bool defaultArmorId;
      public bool defaultMeleeId;
      public bool defaultRangedId;
      public bool edgeDescription;
      public bool forwardSpeed;
      public bool lateralSpeed;
      public bool pickupRadius;
      public bool hiddenWhileLocked;
      public bool altMeleeAttackEnabled;
      public bool altMeleeDamage;
      public bool altRangedAttackEnabled;
      public bool altRangedDamage;
      public bool altToMeleeFactor;
      public bool dashDuration;
      public bool obstacleBehavior;
    }

    /// <summary>
    /// A new instance has every value at its type default (0, 0.0, false or null) and every flag
    /// false, so Write on it emits an empty struct: the begin marker, the stop field and the end
    /// marker.
    /// </summary>
    public Character() {
    }

    /// <summary>
    /// Fills this instance from the next struct on iprot. Fields are matched by numeric ID, not by
    /// name, and each accepted value goes through its setter so the matching flag is raised. Fields
    /// missing from the input keep whatever value and flag the instance already had, so reading
    /// into a reused instance mixes old and new data; if an ID appears twice, the later value wins.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Each iteration consumes one field header; a header of type Stop marks the end of the
        // struct and is the only exit from the loop.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // The ID and expected type in each case must agree with the ones Write uses for the same
        // property; changing either on one side makes previously written data land in the skip
        // path instead of the property.
        switch (field.ID)
        {
          case 1:
            // A known ID with an unexpected type is consumed rather than rejected: a field 1 sent
            // as a String goes through Skip, and CharacterId keeps its old value and flag.
            if (field.Type == TType.I32) {
              CharacterId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              CharacterName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Portrait = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              AudioType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              CostItemId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              CostCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              CostItemId2 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              CostCount2 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Doubles are matched against TType.Double only; an I32 sent under ID 10 is skipped, not
          // converted, so Luck keeps its prior value.
          case 10:
            if (field.Type == TType.Double) {
              Luck = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Double) {
              MeleeCrit = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Double) {
              RangedCrit = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.String) {
              StrictArmorFiltering = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.String) {
              StrictRangedFiltering = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.String) {
              StrictMeleeFiltering = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.Double) {
              CarAcceleration = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.Double) {
              CarSpeed = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              DefaultArmorId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              DefaultMeleeId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.I32) {
              DefaultRangedId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.String) {
              EdgeDescription = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.I32) {
              ForwardSpeed = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.I32) {
              LateralSpeed = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.I32) {
              PickupRadius = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            // The bool fields 25, 26 and 28 are checked against TType.Bool the same way; any other
            // type under those IDs is skipped.
            if (field.Type == TType.Bool) {
              HiddenWhileLocked = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == TType.Bool) {
              AltMeleeAttackEnabled = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 27:
            if (field.Type == TType.Double) {
              AltMeleeDamage = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 28:
            if (field.Type == TType.Bool) {
              AltRangedAttackEnabled = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 29:
            if (field.Type == TType.Double) {
              AltRangedDamage = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 30:
            if (field.Type == TType.Double) {
              AltToMeleeFactor = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 31:
            if (field.Type == TType.Double) {
              DashDuration = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 32:
            if (field.Type == TType.I32) {
              ObstacleBehavior = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs not handled above, such as 33, are skipped by their declared type so the following
          // field headers are still read from the right position; input carrying extra fields can
          // therefore still be read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs for every field, skipped ones included, pairing with the ReadFieldBegin at the top
        // of the loop.
        iprot.ReadFieldEnd();
      }
      // Reached only after the Stop header, pairing with ReadStructBegin.
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the struct to oprot with fields in ascending ID order, 1 through 32, followed by the
    /// stop field. A field is written when its flag is raised, and string fields are also left out
    /// when null. Example: an instance where only CharacterId = 7 and Luck = 0.5 were assigned
    /// produces field 1 (I32 7), field 10 (Double 0.5) and the stop field, nothing else.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Character");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every block; each block overwrites Name, Type and ID before
      // WriteFieldBegin, so any new block must set all three or it would carry the previous
      // field's values.
      TField field = new TField();
      if (__isset.characterId) {
        field.Name = "characterId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CharacterId);
        oprot.WriteFieldEnd();
      }
      // String fields need both a non-null value and a raised flag; the null test comes first and
      // short-circuits, so a null string never reaches WriteString.
      if (CharacterName != null && __isset.characterName) {
        field.Name = "characterName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CharacterName);
        oprot.WriteFieldEnd();
      }
      if (Portrait != null && __isset.portrait) {
        field.Name = "portrait";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Portrait);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      if (AudioType != null && __isset.audioType) {
        field.Name = "audioType";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AudioType);
        oprot.WriteFieldEnd();
      }
      if (__isset.costItemId) {
        field.Name = "costItemId";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CostItemId);
        oprot.WriteFieldEnd();
      }
      if (__isset.costCount) {
        field.Name = "costCount";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CostCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.costItemId2) {
        field.Name = "costItemId2";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CostItemId2);
        oprot.WriteFieldEnd();
      }
      if (__isset.costCount2) {
        field.Name = "costCount2";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CostCount2);
        oprot.WriteFieldEnd();
      }
      // The TType.Double written here must match the type Read checks for ID 10, otherwise the
      // reader skips the field.
      if (__isset.luck) {
        field.Name = "luck";
        field.Type = TType.Double;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Luck);
        oprot.WriteFieldEnd();
      }
      if (__isset.meleeCrit) {
        field.Name = "meleeCrit";
        field.Type = TType.Double;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(MeleeCrit);
        oprot.WriteFieldEnd();
      }
      if (__isset.rangedCrit) {
        field.Name = "rangedCrit";
        field.Type = TType.Double;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(RangedCrit);
        oprot.WriteFieldEnd();
      }
      if (StrictArmorFiltering != null && __isset.strictArmorFiltering) {
        field.Name = "strictArmorFiltering";
        field.Type = TType.String;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StrictArmorFiltering);
        oprot.WriteFieldEnd();
      }
      if (StrictRangedFiltering != null && __isset.strictRangedFiltering) {
        field.Name = "strictRangedFiltering";
        field.Type = TType.String;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StrictRangedFiltering);
        oprot.WriteFieldEnd();
      }
      if (StrictMeleeFiltering != null && __isset.strictMeleeFiltering) {
        field.Name = "strictMeleeFiltering";
        field.Type = TType.String;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StrictMeleeFiltering);
        oprot.WriteFieldEnd();
      }
      if (__isset.carAcceleration) {
        field.Name = "carAcceleration";
        field.Type = TType.Double;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CarAcceleration);
        oprot.WriteFieldEnd();
      }
      if (__isset.carSpeed) {
        field.Name = "carSpeed";
        field.Type = TType.Double;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CarSpeed);
        oprot.WriteFieldEnd();
      }
      if (__isset.defaultArmorId) {
        field.Name = "defaultArmorId";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefaultArmorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.defaultMeleeId) {
        field.Name = "defaultMeleeId";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefaultMeleeId);
        oprot.WriteFieldEnd();
      }
      if (__isset.defaultRangedId) {
        field.Name = "defaultRangedId";
        field.Type = TType.I32;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefaultRangedId);
        oprot.WriteFieldEnd();
      }
      if (EdgeDescription != null && __isset.edgeDescription) {
        field.Name = "edgeDescription";
        field.Type = TType.String;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EdgeDescription);
        oprot.WriteFieldEnd();
      }
      if (__isset.forwardSpeed) {
        field.Name = "forwardSpeed";
        field.Type = TType.I32;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ForwardSpeed);
        oprot.WriteFieldEnd();
      }
      if (__isset.lateralSpeed) {
        field.Name = "lateralSpeed";
        field.Type = TType.I32;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LateralSpeed);
        oprot.WriteFieldEnd();
      }
      if (__isset.pickupRadius) {
        field.Name = "pickupRadius";
        field.Type = TType.I32;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PickupRadius);
        oprot.WriteFieldEnd();
      }
      if (__isset.hiddenWhileLocked) {
        field.Name = "hiddenWhileLocked";
        field.Type = TType.Bool;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(HiddenWhileLocked);
        oprot.WriteFieldEnd();
      }
      if (__isset.altMeleeAttackEnabled) {
        field.Name = "altMeleeAttackEnabled";
        field.Type = TType.Bool;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(AltMeleeAttackEnabled);
        oprot.WriteFieldEnd();
      }
      if (__isset.altMeleeDamage) {
        field.Name = "altMeleeDamage";
        field.Type = TType.Double;
        field.ID = 27;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(AltMeleeDamage);
        oprot.WriteFieldEnd();
      }
      if (__isset.altRangedAttackEnabled) {
        field.Name = "altRangedAttackEnabled";
        field.Type = TType.Bool;
        field.ID = 28;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(AltRangedAttackEnabled);
        oprot.WriteFieldEnd();
      }
      if (__isset.altRangedDamage) {
        field.Name = "altRangedDamage";
        field.Type = TType.Double;
        field.ID = 29;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(AltRangedDamage);
        oprot.WriteFieldEnd();
      }
      if (__isset.altToMeleeFactor) {
        field.Name = "altToMeleeFactor";
        field.Type = TType.Double;
        field.ID = 30;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(AltToMeleeFactor);
        oprot.WriteFieldEnd();
      }
      if (__isset.dashDuration) {
        field.Name = "dashDuration";
        field.Type = TType.Double;
        field.ID = 31;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DashDuration);
        oprot.WriteFieldEnd();
      }
      // Last field block; a further field would need its own ID, flag, setter, Read case and block
      // here to round-trip.
      if (__isset.obstacleBehavior) {
        field.Name = "obstacleBehavior";
        field.Type = TType.I32;
        field.ID = 32;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ObstacleBehavior);
        oprot.WriteFieldEnd();
      }
      // The stop field is written even when no field was, because Read ends its loop only on a
      // Stop header.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line text of every property in declaration order, ignoring the flags, so a
    /// never-assigned field shows its default and cannot be told apart from an assigned one. A null
    /// string appends nothing, leaving a bare label such as ",Portrait: ,"; numbers and bools use
    /// their default ToString, so doubles follow the current culture.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Character(");
      // Labels use the property names, not the wire field names used by Write.
      __sb.Append("CharacterId: ");
      __sb.Append(CharacterId);
      __sb.Append(",CharacterName: ");
      __sb.Append(CharacterName);
      __sb.Append(",Portrait: ");
      __sb.Append(Portrait);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(",AudioType: ");
      __sb.Append(AudioType);
      __sb.Append(",CostItemId: ");
      __sb.Append(CostItemId);
      __sb.Append(",CostCount: ");
      __sb.Append(CostCount);
      __sb.Append(",CostItemId2: ");
      __sb.Append(CostItemId2);
      __sb.Append(",CostCount2: ");
      __sb.Append(CostCount2);
      __sb.Append(",Luck: ");
      __sb.Append(Luck);
      __sb.Append(",MeleeCrit: ");
      __sb.Append(MeleeCrit);
      __sb.Append(",RangedCrit: ");
      __sb.Append(RangedCrit);
      __sb.Append(",StrictArmorFiltering: ");
      __sb.Append(StrictArmorFiltering);
      __sb.Append(",StrictRangedFiltering: ");
      __sb.Append(StrictRangedFiltering);
      __sb.Append(",StrictMeleeFiltering: ");
      __sb.Append(StrictMeleeFiltering);
      __sb.Append(",CarAcceleration: ");
      __sb.Append(CarAcceleration);
      __sb.Append(",CarSpeed: ");
      __sb.Append(CarSpeed);
      __sb.Append(",DefaultArmorId: ");
      __sb.Append(DefaultArmorId);
      __sb.Append(",DefaultMeleeId: ");
      __sb.Append(DefaultMeleeId);
      __sb.Append(",DefaultRangedId: ");
      __sb.Append(DefaultRangedId);
      __sb.Append(",EdgeDescription: ");
      __sb.Append(EdgeDescription);
      __sb.Append(",ForwardSpeed: ");
      __sb.Append(ForwardSpeed);
      __sb.Append(",LateralSpeed: ");
      __sb.Append(LateralSpeed);
      __sb.Append(",PickupRadius: ");
      __sb.Append(PickupRadius);
      __sb.Append(",HiddenWhileLocked: ");
      __sb.Append(HiddenWhileLocked);
      __sb.Append(",AltMeleeAttackEnabled: ");
      __sb.Append(AltMeleeAttackEnabled);
      __sb.Append(",AltMeleeDamage: ");
      __sb.Append(AltMeleeDamage);
      __sb.Append(",AltRangedAttackEnabled: ");
      __sb.Append(AltRangedAttackEnabled);
      __sb.Append(",AltRangedDamage: ");
      __sb.Append(AltRangedDamage);
      __sb.Append(",AltToMeleeFactor: ");
      __sb.Append(AltToMeleeFactor);
      __sb.Append(",DashDuration: ");
      __sb.Append(DashDuration);
      __sb.Append(",ObstacleBehavior: ");
      __sb.Append(ObstacleBehavior);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
