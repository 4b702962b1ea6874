/*
 * Carries an access token string as optional field 1 of a Thrift struct. The setter flags the
 * field, and Write emits it only when it is flagged and non-null. Read restores the token through
 * the setter, so a received token is flagged again.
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
  public class FacebookConnectRequest : TAbstractBase, TBase
  {
    private string _accessToken;
    
    [Serializable]
    public struct Isset {
      public bool accessToken;
    }
    
    public Isset __isset;

    public FacebookConnectRequest() {
    }

    public string AccessToken {
      get {
        return _accessToken;
      }
      set {
        __isset.accessToken = true;
        this._accessToken = value;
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
              // Assigning through the setter means a token read from the wire will also be written
              // if this same object is sent on.
              AccessToken = iprot.ReadString();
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
      TStruct struc = new TStruct("FacebookConnectRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A token never set or set to null yields a struct with only the stop marker; an empty
      // string is still written, since only null is excluded.
      if (AccessToken != null && __isset.accessToken) {
        field.Name = "accessToken";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AccessToken);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("FacebookConnectRequest(");
      __sb.Append("AccessToken: ");
      __sb.Append(AccessToken);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
