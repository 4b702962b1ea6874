/*
 * Holds three fields, an ItemType, a product id and a quantity, and serializes them as a Thrift
 * struct of three I32 values. Setters record each assignment in __isset. Read assigns through the
 * setters, so afterwards the flags show which fields arrived. Write sends only flagged fields.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class LeaderboardReward : TAbstractBase, TBase
  {
    /// <summary>
    /// Stored as an enum but carried on the wire as I32 in both Read and Write.
    /// </summary>
    private ThriftProtocol.ItemType _productType;
    public ThriftProtocol.ItemType ProductType
    {
      get
      {
        return _productType;
      }
      set
      {
        __isset.productType = true;
        this._productType = value;
      }
    }

    private int _productId;
    public int ProductId
    {
      get
      {
        return _productId;
      }
      set
      {
        __isset.productId = true;
        this._productId = value;
      }
    }

    private int _quantity;
    public int Quantity
    {
      get
      {
        return _quantity;
      }
      // Quantity = 0 still marks the field, so Write sends an explicit zero instead of leaving the
      // field out.
      set
      {
        __isset.quantity = true;
        this._quantity = value;
      }
    }


    /// <summary>
    /// Nothing here resets these flags; a field is sent only after something has assigned it.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool productType;
      public bool productId;
      public bool quantity;
    }

    public LeaderboardReward() {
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
        // ID 1 is read as I32 and cast to ItemType with no check. Any other ID, or a type
        // mismatch, is skipped.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              ProductType = (ThriftProtocol.ItemType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              ProductId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Quantity = iprot.ReadI32();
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
      TStruct struc = new TStruct("LeaderboardReward");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // All three fields are value types, so only the flags gate output. For example, with just
      // ProductId = 5 set, Write emits field 2 alone and then the stop marker.
      if (__isset.productType) {
        field.Name = "productType";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ProductType);
        oprot.WriteFieldEnd();
      }
      if (__isset.productId) {
        field.Name = "productId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductId);
        oprot.WriteFieldEnd();
      }
      if (__isset.quantity) {
        field.Name = "quantity";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quantity);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Shows ProductType as its member name when one matches, otherwise as a number; unset fields
    /// print their defaults.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LeaderboardReward(");
      __sb.Append("ProductType: ");
      __sb.Append(ProductType);
      __sb.Append(",ProductId: ");
      __sb.Append(ProductId);
      __sb.Append(",Quantity: ");
      __sb.Append(Quantity);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
