/*
 * Carries two integers, a character identifier and a currency option, through a Thrift protocol as
 * i32 fields 1 and 2. The setters flag each assignment in __isset, and Write emits only the
 * flagged fields. Read assigns decoded values through the same setters.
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
  public class UnlockCharacterRequest : TAbstractBase, TBase
  {
    private int _characterId;
    private int _currencyOption;
    
    [Serializable]
    public struct Isset {
      public bool characterId;
      public bool currencyOption;
    }
    
    public Isset __isset;

    public UnlockCharacterRequest() {
    }

    /// <summary>
    /// This CharacterId is an int, unlike the string identifiers in the other requests, so a peer
    /// sending field 1 as a string has it skipped rather than read.
    /// </summary>
    public int CharacterId {
      get {
        return _characterId;
      }
      set {
        __isset.characterId = true;
        this._characterId = value;
      }
    }

    public int CurrencyOption {
      get {
        return _currencyOption;
      }
      set {
        __isset.currencyOption = true;
        this._currencyOption = value;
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
              CharacterId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              CurrencyOption = iprot.ReadI32();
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
      TStruct struc = new TStruct("UnlockCharacterRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Neither field has a null state, so only the flags matter. For example, setting CharacterId
      // = 0 and leaving CurrencyOption alone writes field 1 with value 0 and no field 2.
      if (__isset.characterId) {
        field.Name = "characterId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CharacterId);
        oprot.WriteFieldEnd();
      }
      if (__isset.currencyOption) {
        field.Name = "currencyOption";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurrencyOption);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("UnlockCharacterRequest(");
      __sb.Append("CharacterId: ");
      // Both values print as 0 when unassigned, so the text alone cannot show whether a field was
      // set; check __isset for that.
      __sb.Append(CharacterId);
      __sb.Append(",CurrencyOption: ");
      __sb.Append(CurrencyOption);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
