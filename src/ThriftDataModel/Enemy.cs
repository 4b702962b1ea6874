/*
 * Holds one enemy record of 26 typed values and moves it to and from a Thrift protocol stream.
 * Each property setter also raises a matching flag in the public __isset struct, and that struct
 * is the shared state linking the three paths. Read fills properties through their setters, so
 * every decoded field raises its flag. Write consults the flags to decide which fields go out, and
 * ToString ignores them and prints every value. A fresh instance has all flags false, so writing
 * it yields an empty struct until properties are assigned or Read runs.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  /// <summary>
  /// Field IDs 1 to 26 in Read and Write follow the property order below; a field's ID, wire type
  /// and name must agree between the two methods for a written record to read back into the same
  /// property.
  /// </summary>
  [Serializable]
  public class Enemy : TAbstractBase, TBase
  {
    /// <summary>
    /// Every property follows the same pattern: the backing field holds the value and the setter
    /// raises the flag of the same name in __isset. Assigning a value equal to the default still
    /// counts, so EnemyId = 0 makes Write emit field 1 with value 0, while a never-assigned EnemyId
    /// is left out.
    /// </summary>
    private int _enemyId;
    public int EnemyId
    {
      get
      {
        return _enemyId;
      }
      set
      {
        __isset.enemyId = true;
        this._enemyId = value;
      }
    }

    private int _enemyAssetId;
    public int EnemyAssetId
    {
      get
      {
        return _enemyAssetId;
      }
      set
      {
        __isset.enemyAssetId = true;
        this._enemyAssetId = value;
      }
    }

    private int _affinityId;
    public int AffinityId
    {
      get
      {
        return _affinityId;
      }
      set
      {
        __isset.affinityId = true;
        this._affinityId = value;
      }
    }

    private int _hp;
    public int Hp
    {
      get
      {
        return _hp;
      }
      set
      {
        __isset.hp = true;
        this._hp = value;
      }
    }

    private int _dpMelee;
    public int DpMelee
    {
      get
      {
        return _dpMelee;
      }
      set
      {
        __isset.dpMelee = true;
        this._dpMelee = value;
      }
    }

    private int _dpRanged;
    public int DpRanged
    {
      get
      {
        return _dpRanged;
      }
      set
      {
        __isset.dpRanged = true;
        this._dpRanged = value;
      }
    }

    private int _rateOfFire;
    public int RateOfFire
    {
      get
      {
        return _rateOfFire;
      }
      set
      {
        __isset.rateOfFire = true;
        this._rateOfFire = value;
      }
    }

    /// <summary>
    /// The five double properties from here through TargetDistance travel as Thrift doubles, field
    /// IDs 8 to 12.
    /// </summary>
    private double _frequencyOfAttack;
    public double FrequencyOfAttack
    {
      get
      {
        return _frequencyOfAttack;
      }
      set
      {
        __isset.frequencyOfAttack = true;
        this._frequencyOfAttack = value;
      }
    }

    private double _lengthOfAttack;
    public double LengthOfAttack
    {
      get
      {
        return _lengthOfAttack;
      }
      set
      {
        __isset.lengthOfAttack = true;
        this._lengthOfAttack = value;
      }
    }

    private double _warningDuration;
    public double WarningDuration
    {
      get
      {
        return _warningDuration;
      }
      set
      {
        __isset.warningDuration = true;
        this._warningDuration = value;
      }
    }

    private double _lateralSpeed;
    public double LateralSpeed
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

    private double _targetDistance;
    public double TargetDistance
    {
      get
      {
        return _targetDistance;
      }
      set
      {
        __isset.targetDistance = true;
        this._targetDistance = value;
      }
    }

    /// <summary>
    /// The five bool properties from here through IsBoss use field IDs 13 to 17; false assigned
    /// explicitly is still written, since only the flag decides.
    /// </summary>
    private bool _fireMovement;
    public bool FireMovement
    {
      get
      {
        return _fireMovement;
      }
      set
      {
        __isset.fireMovement = true;
        this._fireMovement = value;
      }
    }

    private bool _dartAhead;
    public bool DartAhead
    {
      get
      {
        return _dartAhead;
      }
      set
      {
        __isset.dartAhead = true;
        this._dartAhead = value;
      }
    }

    private bool _keepDistance;
    public bool KeepDistance
    {
      get
      {
        return _keepDistance;
      }
      set
      {
        __isset.keepDistance = true;
        this._keepDistance = value;
      }
    }

    private bool _reenter;
    public bool Reenter
    {
      get
      {
        return _reenter;
      }
      set
      {
        __isset.reenter = true;
        this._reenter = value;
      }
    }

    private bool _isBoss;
    public bool IsBoss
    {
      get
      {
        return _isBoss;
      }
      set
      {
        __isset.isBoss = true;
        this._isBoss = value;
      }
    }

    /// <summary>
    /// The five string properties from here through EnemyBehavior, IDs 18 to 22, differ in one
    /// rule: assigning null still raises the flag, but Write also requires a non-null value, so
    /// AppearType = null leaves field 18 out.
    /// </summary>
    private string _appearType;
    public string AppearType
    {
      get
      {
        return _appearType;
      }
      set
      {
        __isset.appearType = true;
        this._appearType = value;
      }
    }

    private string _initialMode;
    public string InitialMode
    {
      get
      {
        return _initialMode;
      }
      set
      {
        __isset.initialMode = true;
        this._initialMode = value;
      }
    }

    private string _moveType;
    public string MoveType
    {
      get
      {
        return _moveType;
      }
      set
      {
        __isset.moveType = true;
        this._moveType = value;
      }
    }

    private string _weaponType;
    public string WeaponType
    {
      get
      {
        return _weaponType;
      }
      set
      {
        __isset.weaponType = true;
        this._weaponType = value;
      }
    }

    private string _enemyBehavior;
    public string EnemyBehavior
    {
      get
      {
        return _enemyBehavior;
      }
      set
      {
        __isset.enemyBehavior = true;
        this._enemyBehavior = value;
      }
    }

    /// <summary>
    /// The int properties resume here with IDs 23 to 26, after the string block; Read and Write use
    /// this same order.
    /// </summary>
    private int _flyerDuration;
    public int FlyerDuration
    {
      get
      {
        return _flyerDuration;
      }
      set
      {
        __isset.flyerDuration = true;
        this._flyerDuration = value;
      }
    }

    private int _ltv;
    public int Ltv
    {
      get
      {
        return _ltv;
      }
      set
      {
        __isset.ltv = true;
        this._ltv = value;
      }
    }

    private int _groupPower;
    public int GroupPower
    {
      get
      {
        return _groupPower;
      }
      set
      {
        __isset.groupPower = true;
        this._groupPower = value;
      }
    }

    private int _enemyLevelScorePoints;
    public int EnemyLevelScorePoints
    {
      get
      {
        return _enemyLevelScorePoints;
      }
      set
      {
        __isset.enemyLevelScorePoints = true;
        this._enemyLevelScorePoints = value;
      }
    }


    /// <summary>
    /// Public and mutable, so callers can clear a flag directly to keep a field out of Write
    /// without touching the value; clearing does not reset the backing field, and ToString still
    /// prints it.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// One flag per property, named as its backing field without the underscore; all start false
    /// because a struct of bools is zeroed.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool enemyId;
      public bool enemyAssetId;
      public bool affinityId;
      public bool hp;
      public bool dpMelee;
      public bool dpRanged;
      public bool rateOfFire;
      public bool frequencyOfAttack;
      public bool lengthOfAttack;
      public bool warningDuration;
      public bool lateralSpeed;
      public bool targetDistance;
      public bool fireMovement;
      public bool dartAhead;
      public bool keepDistance;
      public bool reenter;
      public bool isBoss;
      public bool appearType;
      public bool initialMode;
      public bool moveType;
      public bool weaponType;
      public bool enemyBehavior;
      public bool flyerDuration;
      public bool ltv;
      public bool groupPower;
      public bool enemyLevelScorePoints;
    }

    /// <summary>
    /// Leaves every backing field at its default (0, 0.0, false, null) and every flag false;
    /// nothing is marked as set until a setter runs.
    /// </summary>
    public Enemy() {
    }

    /// <summary>
    /// Decodes one struct from iprot, field by field, until the stop marker. The instance is not
    /// cleared first: a property absent from the input keeps its earlier value and flag, and a
    /// field ID that occurs twice ends with the last value read.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      // Must pair with ReadStructEnd after the loop so the protocol's nesting stays balanced.
      iprot.ReadStructBegin();
      while (true)
      {
        // Each iteration reads one field header giving its numeric ID and wire type; the ID, not
        // the name, selects the property.
        field = iprot.ReadFieldBegin();
        // The stop type marks the end of the struct's fields and is the only normal exit from the
        // loop.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          // Cases 1 to 26 share one shape; only the expected TType and the reader method change
          // with the property's type.
          case 1:
            // A field is accepted only when its wire type matches the expected one; for example an
            // ID 1 sent as a string is skipped with TProtocolUtil.Skip, consuming its bytes so the
            // next header lines up, and EnemyId keeps its previous value and flag.
            if (field.Type == TType.I32) {
              // Assigning through the property rather than the backing field raises
              // __isset.enemyId, so a decoded value will be written again by Write.
              EnemyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              EnemyAssetId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              AffinityId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Hp = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              DpMelee = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              DpRanged = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              RateOfFire = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            // Doubles must arrive as TType.Double; an integer sent for FrequencyOfAttack is not
            // converted but skipped.
            if (field.Type == TType.Double) {
              FrequencyOfAttack = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Double) {
              LengthOfAttack = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Double) {
              WarningDuration = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Double) {
              LateralSpeed = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Double) {
              TargetDistance = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Bool) {
              FireMovement = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Bool) {
              DartAhead = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.Bool) {
              KeepDistance = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.Bool) {
              Reenter = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.Bool) {
              IsBoss = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            // A string case reads through ReadString, and the setter raises appearType even if the
            // decoded text is empty.
            if (field.Type == TType.String) {
              AppearType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.String) {
              InitialMode = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.String) {
              MoveType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.String) {
              WeaponType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.String) {
              EnemyBehavior = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.I32) {
              FlyerDuration = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.I32) {
              Ltv = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.I32) {
              GroupPower = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == TType.I32) {
              EnemyLevelScorePoints = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs outside 1 to 26 are skipped rather than rejected, so input from a sender with
          // extra fields still decodes.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every handled or skipped field, closing the header opened by
        // ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      // After this returns, __isset tells exactly which fields the input carried, provided the
      // instance was fresh before Read; otherwise flags from earlier assignments remain.
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Encodes the instance to oprot, emitting only fields whose flag is set, in ascending ID
    /// order, then a stop marker so a reader's loop ends.
    /// </summary>
    public void Write(TProtocol oprot) {
      // The struct name is handed to the protocol; whether it appears in the output depends on the
      // protocol, while field IDs are what Read matches on.
      TStruct struc = new TStruct("Enemy");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; Name, Type and ID are all overwritten before each
      // WriteFieldBegin, so none carries over from the previous field.
      TField field = new TField();
      // Each block writes the field header, the value with the writer matching the declared type,
      // and the field end; the type here must agree with the check in Read or the reader will skip
      // the value.
      if (__isset.enemyId) {
        field.Name = "enemyId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnemyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.enemyAssetId) {
        field.Name = "enemyAssetId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnemyAssetId);
        oprot.WriteFieldEnd();
      }
      if (__isset.affinityId) {
        field.Name = "affinityId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AffinityId);
        oprot.WriteFieldEnd();
      }
      if (__isset.hp) {
        field.Name = "hp";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Hp);
        oprot.WriteFieldEnd();
      }
      if (__isset.dpMelee) {
        field.Name = "dpMelee";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DpMelee);
        oprot.WriteFieldEnd();
      }
      if (__isset.dpRanged) {
        field.Name = "dpRanged";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DpRanged);
        oprot.WriteFieldEnd();
      }
      if (__isset.rateOfFire) {
        field.Name = "rateOfFire";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RateOfFire);
        oprot.WriteFieldEnd();
      }
      if (__isset.frequencyOfAttack) {
        field.Name = "frequencyOfAttack";
        field.Type = TType.Double;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(FrequencyOfAttack);
        oprot.WriteFieldEnd();
      }
      if (__isset.lengthOfAttack) {
        field.Name = "lengthOfAttack";
        field.Type = TType.Double;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(LengthOfAttack);
        oprot.WriteFieldEnd();
      }
      if (__isset.warningDuration) {
        field.Name = "warningDuration";
        field.Type = TType.Double;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(WarningDuration);
        oprot.WriteFieldEnd();
      }
      if (__isset.lateralSpeed) {
        field.Name = "lateralSpeed";
        field.Type = TType.Double;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(LateralSpeed);
        oprot.WriteFieldEnd();
      }
      if (__isset.targetDistance) {
        field.Name = "targetDistance";
        field.Type = TType.Double;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(TargetDistance);
        oprot.WriteFieldEnd();
      }
      if (__isset.fireMovement) {
        field.Name = "fireMovement";
        field.Type = TType.Bool;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(FireMovement);
        oprot.WriteFieldEnd();
      }
      if (__isset.dartAhead) {
        field.Name = "dartAhead";
        field.Type = TType.Bool;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(DartAhead);
        oprot.WriteFieldEnd();
      }
      if (__isset.keepDistance) {
        field.Name = "keepDistance";
        field.Type = TType.Bool;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(KeepDistance);
        oprot.WriteFieldEnd();
      }
      if (__isset.reenter) {
        field.Name = "reenter";
        field.Type = TType.Bool;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Reenter);
        oprot.WriteFieldEnd();
      }
      if (__isset.isBoss) {
        field.Name = "isBoss";
        field.Type = TType.Bool;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsBoss);
        oprot.WriteFieldEnd();
      }
      // The null test and the flag test must both pass, so a string that was set to null is absent
      // on the wire; on a fresh reader it then stays null with its flag false.
      if (AppearType != null && __isset.appearType) {
        field.Name = "appearType";
        field.Type = TType.String;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AppearType);
        oprot.WriteFieldEnd();
      }
      if (InitialMode != null && __isset.initialMode) {
        field.Name = "initialMode";
        field.Type = TType.String;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(InitialMode);
        oprot.WriteFieldEnd();
      }
      if (MoveType != null && __isset.moveType) {
        field.Name = "moveType";
        field.Type = TType.String;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MoveType);
        oprot.WriteFieldEnd();
      }
      if (WeaponType != null && __isset.weaponType) {
        field.Name = "weaponType";
        field.Type = TType.String;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(WeaponType);
        oprot.WriteFieldEnd();
      }
      if (EnemyBehavior != null && __isset.enemyBehavior) {
        field.Name = "enemyBehavior";
        field.Type = TType.String;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EnemyBehavior);
        oprot.WriteFieldEnd();
      }
      if (__isset.flyerDuration) {
        field.Name = "flyerDuration";
        field.Type = TType.I32;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FlyerDuration);
        oprot.WriteFieldEnd();
      }
      // Fields 23 to 26 come after the strings because Write follows ID order, the same order as
      // the switch in Read.
      if (__isset.ltv) {
        field.Name = "ltv";
        field.Type = TType.I32;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ltv);
        oprot.WriteFieldEnd();
      }
      if (__isset.groupPower) {
        field.Name = "groupPower";
        field.Type = TType.I32;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GroupPower);
        oprot.WriteFieldEnd();
      }
      if (__isset.enemyLevelScorePoints) {
        field.Name = "enemyLevelScorePoints";
        field.Type = TType.I32;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnemyLevelScorePoints);
        oprot.WriteFieldEnd();
      }
      // The stop marker is written even when no field is set, so an empty instance still forms a
      // struct that Read ends on at once.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists all 26 properties in declaration order as Name: value pairs separated by commas,
    /// regardless of __isset, so an unassigned field shows its default (0, False) just like an
    /// explicitly assigned one.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Enemy(");
      __sb.Append("EnemyId: ");
      __sb.Append(EnemyId);
      __sb.Append(",EnemyAssetId: ");
      __sb.Append(EnemyAssetId);
      __sb.Append(",AffinityId: ");
      __sb.Append(AffinityId);
      __sb.Append(",Hp: ");
      __sb.Append(Hp);
      __sb.Append(",DpMelee: ");
      __sb.Append(DpMelee);
      __sb.Append(",DpRanged: ");
      __sb.Append(DpRanged);
      __sb.Append(",RateOfFire: ");
      __sb.Append(RateOfFire);
      __sb.Append(",FrequencyOfAttack: ");
      // Doubles are appended with the current culture's formatting, so the decimal separator in
      // this text can differ between machines.
      __sb.Append(FrequencyOfAttack);
      __sb.Append(",LengthOfAttack: ");
      __sb.Append(LengthOfAttack);
      __sb.Append(",WarningDuration: ");
      __sb.Append(WarningDuration);
      __sb.Append(",LateralSpeed: ");
      __sb.Append(LateralSpeed);
      __sb.Append(",TargetDistance: ");
      __sb.Append(TargetDistance);
      __sb.Append(",FireMovement: ");
      __sb.Append(FireMovement);
      __sb.Append(",DartAhead: ");
      __sb.Append(DartAhead);
      __sb.Append(",KeepDistance: ");
      __sb.Append(KeepDistance);
      __sb.Append(",Reenter: ");
      __sb.Append(Reenter);
      __sb.Append(",IsBoss: ");
      __sb.Append(IsBoss);
      __sb.Append(",AppearType: ");
      // A null string appends nothing, leaving the label followed directly by the next comma.
      __sb.Append(AppearType);
      __sb.Append(",InitialMode: ");
      __sb.Append(InitialMode);
      __sb.Append(",MoveType: ");
      __sb.Append(MoveType);
      __sb.Append(",WeaponType: ");
      __sb.Append(WeaponType);
      __sb.Append(",EnemyBehavior: ");
      __sb.Append(EnemyBehavior);
      __sb.Append(",FlyerDuration: ");
      __sb.Append(FlyerDuration);
      __sb.Append(",Ltv: ");
      __sb.Append(Ltv);
      __sb.Append(",GroupPower: ");
      __sb.Append(GroupPower);
      __sb.Append(",EnemyLevelScorePoints: ");
      __sb.Append(EnemyLevelScorePoints);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
