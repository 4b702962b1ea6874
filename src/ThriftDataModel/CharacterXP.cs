/*
 * Holds one row of the XP table, a CumulativeXP threshold and an EnergonShardCost, both 32-bit
 * integers, and reads or writes it through a Thrift protocol. Setters raise __isset flags, Read
 * assigns through the setters, and Write sends only flagged fields, ending with a stop marker.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class CharacterXP : TAbstractBase, TBase
  {
    /// <summary>
    /// DataModel.GetLevelForXp compares this value with a player's XP and uses the 1-based list
    /// position of the last row at or below that XP as the level. The row's place in the list
    /// therefore matters as much as this number.
    /// </summary>
    private int _cumulativeXP;
    public int CumulativeXP
    {
      get
      {
        return _cumulativeXP;
      }
      set
      {
        __isset.cumulativeXP = true;
        this._cumulativeXP = value;
      }
    }

    private int _energonShardCost;
    public int EnergonShardCost
    {
      get
      {
        return _energonShardCost;
      }
      set
      {
        __isset.energonShardCost = true;
        this._energonShardCost = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool cumulativeXP;
      public bool energonShardCost;
    }

    public CharacterXP() {
    }

    /// <summary>
    /// Ids 1 and 2 are read only when their type is I32; any other type or id is skipped, keeping
    /// the current value and flag.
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
              CumulativeXP = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              EnergonShardCost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Both fields are ints, so each is guarded only by its flag; an instance with neither flag
    /// raised writes just the struct frame and stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("CharacterXP");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.cumulativeXP) {
        field.Name = "cumulativeXP";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CumulativeXP);
        oprot.WriteFieldEnd();
      }
      if (__isset.energonShardCost) {
        field.Name = "energonShardCost";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnergonShardCost);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CharacterXP(");
      __sb.Append("CumulativeXP: ");
      __sb.Append(CumulativeXP);
      __sb.Append(",EnergonShardCost: ");
      __sb.Append(EnergonShardCost);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
