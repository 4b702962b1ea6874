/*
 * Carries six attack tuning values for a boss, each with a presence flag, and moves them through a
 * Thrift protocol stream. Setters raise the matching flag in __isset, and Write sends only flagged
 * fields, in ID order 1 to 6, followed by a stop marker. Read fills the properties by field ID and
 * skips unknown IDs and mismatched wire types. The constructor sets nothing, so a new Boss writes
 * an empty struct until properties are assigned.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  /// <summary>
  /// Five of the six fields travel as Double and FireMovement2 travels as Bool. The IDs and wire
  /// types in Read and Write must stay paired.
  /// </summary>
  [Serializable]
  public class Boss : TAbstractBase, TBase
  {
    private double _dpRanged2;
    public double DpRanged2
    {
      get
      {
        return _dpRanged2;
      }
      set
      {
        // Raising the flag here is the only way a value becomes eligible for Write. Assigning 0.0
        // still counts as set.
        __isset.dpRanged2 = true;
        this._dpRanged2 = value;
      }
    }

    /// <summary>
    /// A bool defaults to false, so only __isset.fireMovement2 tells an explicit false apart from
    /// an unassigned one.
    /// </summary>
    private bool _fireMovement2;
    public bool FireMovement2
    {
      get
      {
        return _fireMovement2;
      }
      set
      {
        __isset.fireMovement2 = true;
        this._fireMovement2 = value;
      }
    }

    private double _frequencyOfAttack2;
    public double FrequencyOfAttack2
    {
      get
      {
        return _frequencyOfAttack2;
      }
      set
      {
        __isset.frequencyOfAttack2 = true;
        this._frequencyOfAttack2 = value;
      }
    }

    private double _lengthOfAttack2;
    public double LengthOfAttack2
    {
      get
      {
        return _lengthOfAttack2;
      }
      set
      {
        __isset.lengthOfAttack2 = true;
        this._lengthOfAttack2 = value;
      }
    }

    private double _rateOfFire2;
    public double RateOfFire2
    {
      get
      {
        return _rateOfFire2;
      }
      set
      {
        __isset.rateOfFire2 = true;
        this._rateOfFire2 = value;
      }
    }

    private double _warningDuration2;
    public double WarningDuration2
    {
      get
      {
        return _warningDuration2;
      }
      set
      {
        __isset.warningDuration2 = true;
        this._warningDuration2 = value;
      }
    }


    /// <summary>
    /// This is a public field, so a caller can lower a flag to drop a field from Write while its
    /// value stays in place.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool dpRanged2;
      public bool fireMovement2;
      public bool frequencyOfAttack2;
      public bool lengthOfAttack2;
      public bool rateOfFire2;
      public bool warningDuration2;
    }

    /// <summary>
    /// Every flag starts false, so Write on a fresh instance emits only the struct wrapper and the
    /// stop marker.
    /// </summary>
    public Boss() {
    }

    /// <summary>
    /// Read updates this object in place. Fields missing from the stream keep their previous values
    /// and flags.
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
            if (field.Type == TType.Double) {
              DpRanged2 = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Field 2 must arrive as Bool. For example, a field 2 sent as I32 is skipped and
            // FireMovement2 stays as it was.
            if (field.Type == TType.Bool) {
              FireMovement2 = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Double) {
              FrequencyOfAttack2 = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Double) {
              LengthOfAttack2 = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Double) {
              RateOfFire2 = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Double) {
              WarningDuration2 = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unrecognized IDs are skipped whole, so extra fields from another sender do not derail
          // the read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// No null checks are needed in Write because all six fields are value types.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Boss");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.dpRanged2) {
        field.Name = "dpRanged2";
        field.Type = TType.Double;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DpRanged2);
        oprot.WriteFieldEnd();
      }
      if (__isset.fireMovement2) {
        field.Name = "fireMovement2";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(FireMovement2);
        oprot.WriteFieldEnd();
      }
      if (__isset.frequencyOfAttack2) {
        field.Name = "frequencyOfAttack2";
        field.Type = TType.Double;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(FrequencyOfAttack2);
        oprot.WriteFieldEnd();
      }
      if (__isset.lengthOfAttack2) {
        field.Name = "lengthOfAttack2";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(LengthOfAttack2);
        oprot.WriteFieldEnd();
      }
      if (__isset.rateOfFire2) {
        field.Name = "rateOfFire2";
        field.Type = TType.Double;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(RateOfFire2);
        oprot.WriteFieldEnd();
      }
      if (__isset.warningDuration2) {
        field.Name = "warningDuration2";
        field.Type = TType.Double;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(WarningDuration2);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the struct for Read's loop. Without it, a reader would continue into
      // unrelated data.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// ToString prints all six values whether or not their flags are set, so it cannot show which
    /// fields Write would send.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Boss(");
      __sb.Append("DpRanged2: ");
      __sb.Append(DpRanged2);
      __sb.Append(",FireMovement2: ");
      __sb.Append(FireMovement2);
      __sb.Append(",FrequencyOfAttack2: ");
      __sb.Append(FrequencyOfAttack2);
      __sb.Append(",LengthOfAttack2: ");
      __sb.Append(LengthOfAttack2);
      __sb.Append(",RateOfFire2: ");
      __sb.Append(RateOfFire2);
      __sb.Append(",WarningDuration2: ");
      __sb.Append(WarningDuration2);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
