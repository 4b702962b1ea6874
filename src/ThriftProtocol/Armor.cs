/*
 * Holds one armor item as five plain properties and converts it to and from a Thrift struct on a
 * TProtocol. Write emits all five fields, IDs 1 to 5, then a stop marker. Read loops over incoming
 * fields until that marker, assigns each by ID when its wire type matches, and skips the rest.
 * Read tracks presence only in locals and throws INVALID_DATA when any of the five is absent, so
 * all five fields are required on the wire. ToString renders the values for logs.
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
  public class Armor : TAbstractBase, TBase
  {
    public Armor() {
    }

    /// <summary>
    /// Sets all five required values in one call; nothing is validated, so ranges and null checks
    /// are up to the caller.
    /// </summary>
    public Armor(string instanceId, int definitionId, int level, int hp, int sellPrice) : this() {
      this.InstanceId = instanceId;
      this.DefinitionId = definitionId;
      this.Level = level;
      this.Hp = hp;
      this.SellPrice = sellPrice;
    }

    public string InstanceId { get; set; }

    public int DefinitionId { get; set; }

    public int Level { get; set; }

    public int Hp { get; set; }

    public int SellPrice { get; set; }

    public void Read (TProtocol iprot)
    {
      // Presence flags live only for this call; the properties themselves keep no record of
      // whether they were ever set.
      bool isset_instanceId = false;
      bool isset_definitionId = false;
      bool isset_level = false;
      bool isset_hp = false;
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
            // A field with ID 1 and any type other than String is skipped and leaves its flag
            // false, so the check after the loop rejects it.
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
          case 4:
            if (field.Type == TType.I32) {
              Hp = iprot.ReadI32();
              isset_hp = true;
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
          // Unknown IDs are skipped, so a sender can add fields this reader does not know.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // These checks run only after the whole struct has been read, and properties read before the
      // failure stay assigned. Example: fields 1, 2, 3 and 5 arrive but Hp never does; the throw
      // leaves InstanceId, DefinitionId, Level and SellPrice already overwritten.
      if (!isset_instanceId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_definitionId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_level)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_hp)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_sellPrice)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Armor");
      oprot.WriteStructBegin(struc);
      // One TField is reused; Name, Type and ID are overwritten before each WriteFieldBegin.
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
      field.Name = "hp";
      field.Type = TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Hp);
      oprot.WriteFieldEnd();
      field.Name = "sellPrice";
      field.Type = TType.I32;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(SellPrice);
      oprot.WriteFieldEnd();
      // The stop marker ends the reader's field loop; without it Read would keep consuming input.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Armor(");
      __sb.Append("InstanceId: ");
      __sb.Append(InstanceId);
      __sb.Append(",DefinitionId: ");
      __sb.Append(DefinitionId);
      __sb.Append(",Level: ");
      __sb.Append(Level);
      __sb.Append(",Hp: ");
      __sb.Append(Hp);
      __sb.Append(",SellPrice: ");
      __sb.Append(SellPrice);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
