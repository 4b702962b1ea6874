/*
 * Describes one step of a chained attack and moves it through a Thrift protocol. The values are
 * the step's number, a damage multiplier, a 3D target point, an animation trigger, a time-scale
 * switch and a time limit. Setters raise flags in __isset, and Write emits flagged fields in ID
 * order 1 to 8 followed by a stop marker; AnimationTrigger also needs a non-null value. Read
 * assigns fields by ID through the setters and skips unknown IDs or mismatched wire types, leaving
 * other values as they were.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  /// <summary>
  /// For each property, the field ID and wire type must match between Read and Write. The wire
  /// types are one I32, five Doubles, one String and one Bool.
  /// </summary>
  [Serializable]
  public class ChainAttack : TAbstractBase, TBase
  {
    private int _attackNumber;
    public int AttackNumber
    {
      get
      {
        return _attackNumber;
      }
      set
      {
        __isset.attackNumber = true;
        this._attackNumber = value;
      }
    }

    private double _damageMultiplier;
    public double DamageMultiplier
    {
      get
      {
        return _damageMultiplier;
      }
      set
      {
        __isset.damageMultiplier = true;
        this._damageMultiplier = value;
      }
    }

    /// <summary>
    /// TargetX, TargetY and TargetZ are separate fields with separate flags. A reader can therefore
    /// receive a partial point, for example only X and Z, with Y left at its prior value.
    /// </summary>
    private double _targetX;
    public double TargetX
    {
      get
      {
        return _targetX;
      }
      set
      {
        __isset.targetX = true;
        this._targetX = value;
      }
    }

    private double _targetY;
    public double TargetY
    {
      get
      {
        return _targetY;
      }
      set
      {
        __isset.targetY = true;
        this._targetY = value;
      }
    }

    private double _targetZ;
    public double TargetZ
    {
      get
      {
        return _targetZ;
      }
      set
      {
        __isset.targetZ = true;
        this._targetZ = value;
      }
    }

    /// <summary>
    /// Setting null still raises the flag, but Write skips this field while the value is null.
    /// </summary>
    private string _animationTrigger;
    public string AnimationTrigger
    {
      get
      {
        return _animationTrigger;
      }
      set
      {
        __isset.animationTrigger = true;
        this._animationTrigger = value;
      }
    }

    /// <summary>
    /// The value defaults to false, and only __isset.timeScaleEnabled tells an explicit false apart
    /// from an unassigned one.
    /// </summary>
    private bool _timeScaleEnabled;
    public bool TimeScaleEnabled
    {
      get
      {
        return _timeScaleEnabled;
      }
      set
      {
        __isset.timeScaleEnabled = true;
        this._timeScaleEnabled = value;
      }
    }

    private double _timeLimit;
    public double TimeLimit
    {
      get
      {
        return _timeLimit;
      }
      set
      {
        __isset.timeLimit = true;
        this._timeLimit = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool attackNumber;
      public bool damageMultiplier;
      public bool targetX;
      public bool targetY;
      public bool targetZ;
      public bool animationTrigger;
      public bool timeScaleEnabled;
      public bool timeLimit;
    }

    /// <summary>
    /// All flags start false, so Write emits nothing but the stop marker until properties are
    /// assigned.
    /// </summary>
    public ChainAttack() {
    }

    /// <summary>
    /// Read fills the existing instance. A reused object keeps any field that the new stream does
    /// not carry.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              AttackNumber = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Double) {
              DamageMultiplier = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Double) {
              TargetX = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Double) {
              TargetY = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Double) {
              TargetZ = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              AnimationTrigger = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            // Field 7 must arrive as Bool. Any other wire type is skipped and TimeScaleEnabled
            // stays unchanged.
            if (field.Type == TType.Bool) {
              TimeScaleEnabled = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Double) {
              TimeLimit = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skip consumes the whole value of an unknown field, which keeps the stream aligned for
          // the next header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Write reuses one field descriptor and sets Name, Type and ID afresh before each
    /// WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChainAttack");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.attackNumber) {
        field.Name = "attackNumber";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AttackNumber);
        oprot.WriteFieldEnd();
      }
      if (__isset.damageMultiplier) {
        field.Name = "damageMultiplier";
        field.Type = TType.Double;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DamageMultiplier);
        oprot.WriteFieldEnd();
      }
      if (__isset.targetX) {
        field.Name = "targetX";
        field.Type = TType.Double;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(TargetX);
        oprot.WriteFieldEnd();
      }
      if (__isset.targetY) {
        field.Name = "targetY";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(TargetY);
        oprot.WriteFieldEnd();
      }
      if (__isset.targetZ) {
        field.Name = "targetZ";
        field.Type = TType.Double;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(TargetZ);
        oprot.WriteFieldEnd();
      }
      // This is the only null guard in Write, because AnimationTrigger is the only reference-type
      // field.
      if (AnimationTrigger != null && __isset.animationTrigger) {
        field.Name = "animationTrigger";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AnimationTrigger);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeScaleEnabled) {
        field.Name = "timeScaleEnabled";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(TimeScaleEnabled);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeLimit) {
        field.Name = "timeLimit";
        field.Type = TType.Double;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(TimeLimit);
        oprot.WriteFieldEnd();
      }
      // Read's loop exits on this stop marker. Without it, the reader would keep consuming data
      // past this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// ToString shows every value regardless of its flag.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ChainAttack(");
      __sb.Append("AttackNumber: ");
      __sb.Append(AttackNumber);
      __sb.Append(",DamageMultiplier: ");
      __sb.Append(DamageMultiplier);
      __sb.Append(",TargetX: ");
      __sb.Append(TargetX);
      __sb.Append(",TargetY: ");
      __sb.Append(TargetY);
      __sb.Append(",TargetZ: ");
      __sb.Append(TargetZ);
      __sb.Append(",AnimationTrigger: ");
      // A null AnimationTrigger appends nothing, so it appears as an empty slot.
      __sb.Append(AnimationTrigger);
      __sb.Append(",TimeScaleEnabled: ");
      __sb.Append(TimeScaleEnabled);
      __sb.Append(",TimeLimit: ");
      __sb.Append(TimeLimit);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
