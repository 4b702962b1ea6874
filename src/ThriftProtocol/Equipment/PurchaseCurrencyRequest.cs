/*
 * Sends a single offer identifier through a Thrift protocol as field 1 of type i32. The OfferId
 * setter flags the value in __isset so that Write knows to emit it.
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
  public class PurchaseCurrencyRequest : TAbstractBase, TBase
  {
    private int _offerId;
    
    [Serializable]
    public struct Isset {
      public bool offerId;
    }
    
    public Isset __isset;

    public PurchaseCurrencyRequest() {
    }

    public int OfferId {
      get {
        return _offerId;
      }
      set {
        __isset.offerId = true;
        this._offerId = value;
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
            if (field.Type == TType.I32) {
              // Setting OfferId here marks it present. Any other field ID, or a field 1 of another
              // type, is skipped.
              OfferId = iprot.ReadI32();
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
      TStruct struc = new TStruct("PurchaseCurrencyRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An int cannot be null, so the flag alone decides: an OfferId never assigned is omitted,
      // while OfferId = 0 is written as 0.
      if (__isset.offerId) {
        field.Name = "offerId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OfferId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PurchaseCurrencyRequest(");
      __sb.Append("OfferId: ");
      // Prints the raw value, which is 0 when never assigned, without consulting the flag.
      __sb.Append(OfferId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
