/*
 * Describes a single ranged weapon item and converts it to and from a Thrift protocol stream.
 * InstanceId, DefinitionId, Level and SellPrice are required: the constructor fills them, Write
 * always emits them, and Read throws if any is absent. DpRanged is optional; its setter raises the
 * single __isset flag, and Write includes it only when that flag is set. Field IDs run 1, 2, 3, 5
 * and 6, with no field 4.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol
{
  [Serializable]
  public class RangedWeapon : TAbstractBase, TBase
  {
    private int _dpRanged;
    
    [Serializable]
    public struct Isset {
      public bool dpRanged;
    }
    
    /// <summary>
    /// Starts false; assigning DpRanged, directly or through Read, turns it on, and nothing turns
    /// it off.
    /// </summary>
    public Isset __isset;

    public RangedWeapon() {
    }

    public RangedWeapon(string instanceId, int definitionId, int level, int sellPrice) : this() {
      this.InstanceId = instanceId;
      this.DefinitionId = definitionId;
      this.Level = level;
      this.SellPrice = sellPrice;
    }

    /// <summary>
    /// The only string value, carried as a Thrift String under ID 1.
    /// </summary>
    public string InstanceId { get; set; }

    public int DefinitionId { get; set; }

    public int Level { get; set; }

    public int SellPrice { get; set; }

    public int DpRanged {
      get {
        return _dpRanged;
      }
      set {
        __isset.dpRanged = true;
        this._dpRanged = value;
      }
    }

    /// <summary>
    /// Reads fields until Stop, matching by ID so order does not matter; an ID of 4 or any other
    /// unlisted ID goes to the default branch and is skipped. After the struct ends,
    /// TProtocolException with INVALID_DATA is thrown if any of fields 1, 2, 3 or 5 was not
    /// received with its expected type.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      bool isset_instanceId = false;
      bool isset_definitionId = false;
      bool isset_level = false;
      bool isset_sellPrice = false;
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
            if (field.Type == TType.String) {
              InstanceId = iprot.ReadString();
              isset_instanceId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              DefinitionId = iprot.ReadI32();
              isset_definitionId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
              isset_level = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              SellPrice = iprot.ReadI32();
              isset_sellPrice = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // DpRanged is assigned through its setter, so a decoded value is flagged and written out
          // again by Write.
          case 6:
            if (field.Type == TType.I32) {
              DpRanged = iprot.ReadI32();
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
      if (!isset_instanceId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_definitionId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_level)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_sellPrice)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Emits IDs 1, 2, 3 and 5, then 6 only if DpRanged was assigned, and ends with the Stop marker
    /// that Read needs to finish its loop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("RangedWeapon");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "instanceId";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(InstanceId);
      oprot.WriteFieldEnd();
      field.Name = "definitionId";
      field.Type = TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(DefinitionId);
      oprot.WriteFieldEnd();
      field.Name = "level";
      field.Type = TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Level);
      oprot.WriteFieldEnd();
      field.Name = "sellPrice";
      field.Type = TType.I32;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(SellPrice);
      oprot.WriteFieldEnd();
      if (__isset.dpRanged) {
        field.Name = "dpRanged";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DpRanged);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Shows DpRanged even when it was never assigned, in which case it prints as 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("RangedWeapon(");
      __sb.Append("InstanceId: ");
      __sb.Append(InstanceId);
      __sb.Append(",DefinitionId: ");
      __sb.Append(DefinitionId);
      __sb.Append(",Level: ");
      __sb.Append(Level);
      __sb.Append(",SellPrice: ");
      __sb.Append(SellPrice);
      __sb.Append(",DpRanged: ");
      __sb.Append(DpRanged);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
