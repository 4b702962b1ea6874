/*
 * Carries one currency's balance record as three optional Thrift fields: a name string, a 32-bit
 * balance and a 64-bit recharge timestamp. Each setter flags presence in __isset. Read assigns
 * fields by ID when the wire type matches and skips the rest. Write emits flagged fields in ID
 * order, and the name only when it is also non-null. An incoming struct may carry any subset of
 * fields, and missing fields leave the instance unchanged.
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
  public class CurrencyBalance : TAbstractBase, TBase
  {
    private string _currencyName;
    private int _balance;
    /// <summary>
    /// Stored as a 64-bit value; nothing here interprets its unit.
    /// </summary>
    private long _lastRechargeTimestamp;
    
    [Serializable]
    public struct Isset {
      public bool currencyName;
      public bool balance;
      public bool lastRechargeTimestamp;
    }
    
    public Isset __isset;

    public CurrencyBalance() {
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

    public int Balance {
      get {
        return _balance;
      }
      set {
        __isset.balance = true;
        this._balance = value;
      }
    }

    public long LastRechargeTimestamp {
      get {
        return _lastRechargeTimestamp;
      }
      set {
        __isset.lastRechargeTimestamp = true;
        this._lastRechargeTimestamp = value;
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
          case 2:
            if (field.Type == TType.I32) {
              Balance = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // Requires exactly I64; a timestamp sent as I32 is skipped rather than widened,
            // leaving the property unset on a fresh instance.
            if (field.Type == TType.I64) {
              LastRechargeTimestamp = iprot.ReadI64();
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
      TStruct struc = new TStruct("CurrencyBalance");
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
      // Balance is sent whenever flagged, with no bound check, so zero or negative values pass
      // through.
      if (__isset.balance) {
        field.Name = "balance";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Balance);
        oprot.WriteFieldEnd();
      }
      // Written with WriteI64 to match the I64 type that Read expects for field 3.
      if (__isset.lastRechargeTimestamp) {
        field.Name = "lastRechargeTimestamp";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastRechargeTimestamp);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CurrencyBalance(");
      __sb.Append("CurrencyName: ");
      __sb.Append(CurrencyName);
      __sb.Append(",Balance: ");
      __sb.Append(Balance);
      __sb.Append(",LastRechargeTimestamp: ");
      // Unset numeric fields print as 0, the same as explicit zeros.
      __sb.Append(LastRechargeTimestamp);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
