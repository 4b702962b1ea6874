/*
 * Sends an access token and a list of target user id strings as fields 1 and 2 of a Thrift struct.
 * The list goes on the wire as a header holding element type and count, followed by that many
 * strings. Read takes the header and loops exactly that count, so the header and the elements must
 * agree. Setters flag __isset, and Write emits only flagged, non-null values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol
{
  [Serializable]
  public class FacebookInviteRequest : TAbstractBase, TBase
  {
    private string _accessToken;
    private List<string> _targetUsers;
    
    [Serializable]
    public struct Isset {
      public bool accessToken;
      public bool targetUsers;
    }
    
    public Isset __isset;

    public FacebookInviteRequest() {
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

    public List<string> TargetUsers {
      get {
        return _targetUsers;
      }
      set {
        __isset.targetUsers = true;
        this._targetUsers = value;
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
              AccessToken = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one, so a second field 2 in the same input
                // discards the first list's contents.
                TargetUsers = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                // The loop count comes from the wire header; a count of 0 yields an empty but
                // flagged list, which Write sends back as an empty list rather than omitting it.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = iprot.ReadString();
                  TargetUsers.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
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
      TStruct struc = new TStruct("FacebookInviteRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (AccessToken != null && __isset.accessToken) {
        field.Name = "accessToken";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AccessToken);
        oprot.WriteFieldEnd();
      }
      // An empty list passes this check; only a null or never-assigned list is left out.
      if (TargetUsers != null && __isset.targetUsers) {
        field.Name = "targetUsers";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken from TargetUsers.Count before iterating; changing the list
          // while Write runs would make the foreach throw.
          oprot.WriteListBegin(new TList(TType.String, TargetUsers.Count));
          foreach (string _iter3 in TargetUsers)
          {
            oprot.WriteString(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("FacebookInviteRequest(");
      __sb.Append("AccessToken: ");
      __sb.Append(AccessToken);
      __sb.Append(",TargetUsers: ");
      __sb.Append(TargetUsers);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
