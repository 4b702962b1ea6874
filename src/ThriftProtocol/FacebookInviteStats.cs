/*
 * Records who sent an invite as a Facebook id string (field 1) and a long id (field 2) in a Thrift
 * struct. The string is written only when it is flagged and non-null, while the long, being a
 * value type, is written whenever its flag is set. Read leaves any field not present on the wire
 * untouched, flag included.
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
  public class FacebookInviteStats : TAbstractBase, TBase
  {
    private string _senderFacebookId;
    /// <summary>
    /// Holds 0 until set; the __isset flag, not the value, tells an unsent id apart from an id of
    /// 0.
    /// </summary>
    private long _senderMobageId;
    
    [Serializable]
    public struct Isset {
      public bool senderFacebookId;
      public bool senderMobageId;
    }
    
    public Isset __isset;

    public FacebookInviteStats() {
    }

    public string SenderFacebookId {
      get {
        return _senderFacebookId;
      }
      set {
        __isset.senderFacebookId = true;
        this._senderFacebookId = value;
      }
    }

    public long SenderMobageId {
      get {
        return _senderMobageId;
      }
      set {
        __isset.senderMobageId = true;
        this._senderMobageId = value;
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
              SenderFacebookId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Only a 64-bit integer is accepted; a sender id sent as I32 or any other type is
            // skipped rather than converted.
            if (field.Type == TType.I64) {
              SenderMobageId = iprot.ReadI64();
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
      TStruct struc = new TStruct("FacebookInviteStats");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (SenderFacebookId != null && __isset.senderFacebookId) {
        field.Name = "senderFacebookId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SenderFacebookId);
        oprot.WriteFieldEnd();
      }
      // A long can't be null, so a flagged 0 is written; leaving the flag false is the only way to
      // omit it.
      if (__isset.senderMobageId) {
        field.Name = "senderMobageId";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SenderMobageId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("FacebookInviteStats(");
      __sb.Append("SenderFacebookId: ");
      __sb.Append(SenderFacebookId);
      __sb.Append(",SenderMobageId: ");
      // Prints 0 for an id never set, so the text can't tell unset from zero; check __isset for
      // that.
      __sb.Append(SenderMobageId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
