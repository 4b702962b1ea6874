/*
 * Pairs an int item id with an int amount as fields 1 and 2 of a Thrift struct, and is the element
 * type of GachaSpinResponse's extra item list. Both fields are value types, so Write relies only
 * on __isset. A field is sent exactly when its setter has run, including when it was set to 0.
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
  public class GachaExtraItem : TAbstractBase, TBase
  {
    /// <summary>
    /// Default 0 until assigned; while the flag is false, Write leaves it out.
    /// </summary>
    private int _itemId;
    private int _amount;
    
    [Serializable]
    public struct Isset {
      public bool itemId;
      public bool amount;
    }
    
    public Isset __isset;

    public GachaExtraItem() {
    }

    public int ItemId {
      get {
        return _itemId;
      }
      set {
        __isset.itemId = true;
        this._itemId = value;
      }
    }

    public int Amount {
      get {
        return _amount;
      }
      set {
        __isset.amount = true;
        this._amount = value;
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
            // Only I32 is read; any other wire type for ids 1 or 2 is skipped, leaving the
            // property at 0 and unflagged on a fresh instance.
            if (field.Type == TType.I32) {
              ItemId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Amount = iprot.ReadI32();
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
      TStruct struc = new TStruct("GachaExtraItem");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An item built with only Amount set is written without an id; the reader then sees ItemId
      // as 0 with its flag false.
      if (__isset.itemId) {
        field.Name = "itemId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ItemId);
        oprot.WriteFieldEnd();
      }
      if (__isset.amount) {
        field.Name = "amount";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Amount);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Unset fields print as 0, the same as real zeros.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaExtraItem(");
      __sb.Append("ItemId: ");
      __sb.Append(ItemId);
      __sb.Append(",Amount: ");
      __sb.Append(Amount);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
