/*
 * Carries a currency name and an amount as optional fields 1 and 2 of a Thrift struct. Setters
 * record presence in __isset, and Read assigns through them when each field arrives with its
 * expected type. Write sends only flagged fields, and the name must also be non-null.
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
  public class ConsumeCurrencyRequest : TAbstractBase, TBase
  {
    private string _currencyName;
    private int _amount;
    
    [Serializable]
    public struct Isset {
      public bool currencyName;
      public bool amount;
    }
    
    public Isset __isset;

    public ConsumeCurrencyRequest() {
    }

    public string CurrencyName {
      get {
        return _currencyName;
      }
      set {
        __isset.currencyName = true;
        this._currencyName = value;
      }
    }

    /// <summary>
    /// A 32-bit signed value that nothing here bounds, so zero and negative amounts are stored and
    /// sent as given.
    /// </summary>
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
            if (field.Type == TType.String) {
              CurrencyName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Field 2 is accepted only as I32; an amount sent with any other wire type is skipped
          // and leaves Amount unchanged.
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
      TStruct struc = new TStruct("ConsumeCurrencyRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (CurrencyName != null && __isset.currencyName) {
        field.Name = "currencyName";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CurrencyName);
        oprot.WriteFieldEnd();
      }
      // Sent whenever flagged, even when zero. Example: a request with only Amount = 5 writes
      // field 2 alone and omits the name.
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

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ConsumeCurrencyRequest(");
      __sb.Append("CurrencyName: ");
      __sb.Append(CurrencyName);
      __sb.Append(",Amount: ");
      // Prints 0 for an amount that was never set, the same as an explicit zero.
      __sb.Append(Amount);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
