/*
 * Holds three 32-bit integers and moves them to and from a Thrift protocol stream, tracking for
 * each one whether it has been assigned. Each property setter raises the matching flag in __isset.
 * Read fills the properties through those setters, and Write emits only the flagged fields, so
 * presence survives a round trip. ToString prints all three values whether they are set or not.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class GachaExtra : TAbstractBase, TBase
  {
    private int _productId;
    public int ProductId
    {
      get
      {
        return _productId;
      }
      set
      {
        // The flag makes Write include this field. An assigned 0 is written, while a field that
        // was never assigned stays 0 and is left out.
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
      set
      {
        __isset.quantity = true;
        this._quantity = value;
      }
    }

    private int _probability;
    public int Probability
    {
      get
      {
        return _probability;
      }
      set
      {
        __isset.probability = true;
        this._probability = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool productId;
      public bool quantity;
      public bool probability;
    }

    public GachaExtra() {
    }

    /// <summary>
    /// Reads fields until the Stop marker. Earlier values and flags are not cleared, so fields
    /// absent from the stream keep what they had.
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
            // A field with the right ID but another wire type, such as ID 1 sent as a string, is
            // skipped whole, and ProductId stays untouched.
            if (field.Type == TType.I32) {
              ProductId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Quantity = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Probability = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped so the next field header is read from the right place.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("GachaExtra");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.productId) {
        field.Name = "productId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductId);
        oprot.WriteFieldEnd();
      }
      if (__isset.quantity) {
        field.Name = "quantity";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quantity);
        oprot.WriteFieldEnd();
      }
      if (__isset.probability) {
        field.Name = "probability";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Probability);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Unset fields print as 0 here, the same as fields set to zero.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaExtra(");
      __sb.Append("ProductId: ");
      __sb.Append(ProductId);
      __sb.Append(",Quantity: ");
      __sb.Append(Quantity);
      __sb.Append(",Probability: ");
      __sb.Append(Probability);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
