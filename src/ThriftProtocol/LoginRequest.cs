/*
 * Wraps a single optional string, clientVersion, as Thrift field 1 and moves it to and from a
 * TProtocol stream. The setter raises __isset.clientVersion and Read assigns through that setter.
 * Write emits the field only when the flag is set and the string is non-null.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol
{
  /// <summary>
  /// First call of a session: tells the server which client is asking.
  /// </summary>
  [Serializable]
  public class LoginRequest : TAbstractBase, TBase
  {
    private string _clientVersion;
    
    [Serializable]
    public struct Isset {
      public bool clientVersion;
    }
    
    /// <summary>
    /// A fresh request has the flag false, so Write produces just the stop marker until
    /// ClientVersion is assigned.
    /// </summary>
    public Isset __isset;

    public LoginRequest() {
    }

    public string ClientVersion {
      get {
        return _clientVersion;
      }
      set {
        __isset.clientVersion = true;
        this._clientVersion = value;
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
            // A field 1 of another wire type is skipped, leaving ClientVersion null and its flag
            // false.
            if (field.Type == TType.String) {
              ClientVersion = iprot.ReadString();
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
      TStruct struc = new TStruct("LoginRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An empty string is still written, since only null is filtered out.
      if (ClientVersion != null && __isset.clientVersion) {
        field.Name = "clientVersion";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ClientVersion);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LoginRequest(");
      __sb.Append("ClientVersion: ");
      __sb.Append(ClientVersion);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
