/*
 * Stores five 32-bit integers, named for rarities 1 to 5, each with a presence flag, and
 * serializes them through a Thrift protocol. Setting any property raises its flag, and Read
 * assigns through those setters. Write emits field IDs 1 to 5 only for raised flags, and each ID
 * equals the rarity number in the property name. Read stops at the Stop marker that Write ends
 * with, and ToString prints all five values whether flagged or not.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class GearLevelUp : TAbstractBase, TBase
  {
    /// <summary>
    /// Defaults to 0 until it is set through the property or by Read.
    /// </summary>
    private int _rarity1TotalCoinCost;
    public int Rarity1TotalCoinCost
    {
      get
      {
        return _rarity1TotalCoinCost;
      }
      set
      {
        // Because of the flag, the value is written even when it equals the default 0.
        __isset.rarity1TotalCoinCost = true;
        this._rarity1TotalCoinCost = value;
      }
    }

    private int _rarity2TotalCoinCost;
    public int Rarity2TotalCoinCost
    {
      get
      {
        return _rarity2TotalCoinCost;
      }
      set
      {
        __isset.rarity2TotalCoinCost = true;
        this._rarity2TotalCoinCost = value;
      }
    }

    private int _rarity3TotalCoinCost;
    public int Rarity3TotalCoinCost
    {
      get
      {
        return _rarity3TotalCoinCost;
      }
      set
      {
        __isset.rarity3TotalCoinCost = true;
        this._rarity3TotalCoinCost = value;
      }
    }

    private int _rarity4TotalCoinCost;
    public int Rarity4TotalCoinCost
    {
      get
      {
        return _rarity4TotalCoinCost;
      }
      set
      {
        __isset.rarity4TotalCoinCost = true;
        this._rarity4TotalCoinCost = value;
      }
    }

    private int _rarity5TotalCoinCost;
    public int Rarity5TotalCoinCost
    {
      get
      {
        return _rarity5TotalCoinCost;
      }
      set
      {
        __isset.rarity5TotalCoinCost = true;
        this._rarity5TotalCoinCost = value;
      }
    }


    /// <summary>
    /// Public, so callers can clear a flag to drop a field from Write's output while its value
    /// stays in place.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool rarity1TotalCoinCost;
      public bool rarity2TotalCoinCost;
      public bool rarity3TotalCoinCost;
      public bool rarity4TotalCoinCost;
      public bool rarity5TotalCoinCost;
    }

    public GearLevelUp() {
    }

    /// <summary>
    /// Earlier values are not reset, so reading into a reused instance merges the stream's fields
    /// over the existing ones. A field ID repeated in the stream ends up with its last value.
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
        // Dispatch is by numeric ID, so these IDs must stay equal to the ones Write uses. Field
        // names are not consulted when reading.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              Rarity1TotalCoinCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Rarity2TotalCoinCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Rarity3TotalCoinCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Rarity4TotalCoinCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Example: field 5 arriving as I32 with the value 1200 sets Rarity5TotalCoinCost to
          // 1200, while the same ID sent as a double is skipped.
          case 5:
            if (field.Type == TType.I32) {
              Rarity5TotalCoinCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called for every field, matched or skipped, to balance ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("GearLevelUp");
      oprot.WriteStructBegin(struc);
      // One TField is reused. Each block below resets Name, Type and ID before writing, so no
      // values carry over between fields.
      TField field = new TField();
      if (__isset.rarity1TotalCoinCost) {
        field.Name = "rarity1TotalCoinCost";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rarity1TotalCoinCost);
        oprot.WriteFieldEnd();
      }
      if (__isset.rarity2TotalCoinCost) {
        field.Name = "rarity2TotalCoinCost";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rarity2TotalCoinCost);
        oprot.WriteFieldEnd();
      }
      if (__isset.rarity3TotalCoinCost) {
        field.Name = "rarity3TotalCoinCost";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rarity3TotalCoinCost);
        oprot.WriteFieldEnd();
      }
      if (__isset.rarity4TotalCoinCost) {
        field.Name = "rarity4TotalCoinCost";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rarity4TotalCoinCost);
        oprot.WriteFieldEnd();
      }
      if (__isset.rarity5TotalCoinCost) {
        field.Name = "rarity5TotalCoinCost";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rarity5TotalCoinCost);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the struct, and Read's loop exits only on it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Unflagged fields appear here as 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GearLevelUp(");
      __sb.Append("Rarity1TotalCoinCost: ");
      __sb.Append(Rarity1TotalCoinCost);
      __sb.Append(",Rarity2TotalCoinCost: ");
      __sb.Append(Rarity2TotalCoinCost);
      __sb.Append(",Rarity3TotalCoinCost: ");
      __sb.Append(Rarity3TotalCoinCost);
      __sb.Append(",Rarity4TotalCoinCost: ");
      __sb.Append(Rarity4TotalCoinCost);
      __sb.Append(",Rarity5TotalCoinCost: ");
      __sb.Append(Rarity5TotalCoinCost);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
