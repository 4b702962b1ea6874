/*
 * Carries an item identifier string and an ItemType value through a Thrift protocol as field 1
 * (string) and field 2, where the enum travels as its i32 number. Property setters flag
 * assignments in __isset, and Write emits the flagged fields. Read converts the number back to
 * ItemType through a cast.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Equipment
{
  [Serializable]
  public class SellGearRequest : TAbstractBase, TBase
  {
    private string _itemId;
    private ItemType _itemType;
    
    [Serializable]
    public struct Isset {
      public bool itemId;
      public bool itemType;
    }
    
    public Isset __isset;

    public SellGearRequest() {
    }

    public string ItemId {
      get {
        return _itemId;
      }
      set {
        __isset.itemId = true;
        this._itemId = value;
      }
    }

    public ItemType ItemType {
      get {
        return _itemType;
      }
      set {
        __isset.itemType = true;
        this._itemType = value;
      }
    }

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
            if (field.Type == TType.String) {
              ItemId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // A C# enum cast does not validate, so any i32 becomes an ItemType, including
              // numbers with no named member. Checks on the value must happen where it is used.
              ItemType = (ItemType)iprot.ReadI32();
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

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SellGearRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // ItemId must be flagged and non-null to be written. ItemType needs only its flag and goes
      // out as (int)ItemType, so an unassigned enum sends nothing rather than its zero value.
      if (ItemId != null && __isset.itemId) {
        field.Name = "itemId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ItemId);
        oprot.WriteFieldEnd();
      }
      if (__isset.itemType) {
        field.Name = "itemType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ItemType);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SellGearRequest(");
      __sb.Append("ItemId: ");
      __sb.Append(ItemId);
      __sb.Append(",ItemType: ");
      // An enum prints its member name, or the bare number when the value matches no member.
      __sb.Append(ItemType);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
