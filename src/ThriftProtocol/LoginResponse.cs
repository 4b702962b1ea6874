/*
 * Decodes and encodes six optional fields: strings at ids 1, 2, 3 and 5, an i32 at id 4 and an i64
 * at id 6. Read loops over incoming fields in any order and assigns through the property setters,
 * so each field received raises its __isset flag. It skips anything with an unknown id or an
 * unexpected type. Write emits the flagged fields in id order, drops null strings, and closes with
 * the stop marker.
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
  /// Answer to LoginRequest: the token to authorize, the session and the data model to load.
  /// </summary>
  [Serializable]
  public class LoginResponse : TAbstractBase, TBase
  {
    private string _oauthToken;
    private string _sessionId;
    private string _dataModelUrl;
    private int _dataModelVersion;
    private string _dataModelHash;
    /// <summary>
    /// Read only as i64; a field 6 sent as i32 is skipped rather than widened.
    /// </summary>
    private long _serverTime;
    
    [Serializable]
    public struct Isset {
      public bool oauthToken;
      public bool sessionId;
      public bool dataModelUrl;
      public bool dataModelVersion;
      public bool dataModelHash;
      public bool serverTime;
    }
    
    /// <summary>
    /// Value-type fields cannot be null, so for DataModelVersion and ServerTime the flag alone
    /// tells whether a value arrived; 0 with a false flag means absent.
    /// </summary>
    public Isset __isset;

    public LoginResponse() {
    }

    public string OauthToken {
      get {
        return _oauthToken;
      }
      set {
        __isset.oauthToken = true;
        this._oauthToken = value;
      }
    }

    public string SessionId {
      get {
        return _sessionId;
      }
      set {
        __isset.sessionId = true;
        this._sessionId = value;
      }
    }

    public string DataModelUrl {
      get {
        return _dataModelUrl;
      }
      set {
        __isset.dataModelUrl = true;
        this._dataModelUrl = value;
      }
    }

    public int DataModelVersion {
      get {
        return _dataModelVersion;
      }
      set {
        __isset.dataModelVersion = true;
        this._dataModelVersion = value;
      }
    }

    public string DataModelHash {
      get {
        return _dataModelHash;
      }
      set {
        __isset.dataModelHash = true;
        this._dataModelHash = value;
      }
    }

    public long ServerTime {
      get {
        return _serverTime;
      }
      set {
        __isset.serverTime = true;
        this._serverTime = value;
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
        // An id outside 1 to 6 goes to TProtocolUtil.Skip, which consumes its whole value, nested
        // or not, so the loop lands on the next field header.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              OauthToken = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              SessionId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              DataModelUrl = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              DataModelVersion = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              DataModelHash = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // The type test guards the read: reading an i64 when the stream holds something else
            // would misalign every later field.
            if (field.Type == TType.I64) {
              ServerTime = iprot.ReadI64();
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
      TStruct struc = new TStruct("LoginResponse");
      oprot.WriteStructBegin(struc);
      // The same TField is refilled for each of the six fields before WriteFieldBegin.
      TField field = new TField();
      if (OauthToken != null && __isset.oauthToken) {
        field.Name = "oauthToken";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(OauthToken);
        oprot.WriteFieldEnd();
      }
      if (SessionId != null && __isset.sessionId) {
        field.Name = "sessionId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SessionId);
        oprot.WriteFieldEnd();
      }
      if (DataModelUrl != null && __isset.dataModelUrl) {
        field.Name = "dataModelUrl";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DataModelUrl);
        oprot.WriteFieldEnd();
      }
      // The version is written whenever flagged, so an explicit 0 still goes out while an unset
      // one is omitted.
      if (__isset.dataModelVersion) {
        field.Name = "dataModelVersion";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DataModelVersion);
        oprot.WriteFieldEnd();
      }
      // A null DataModelHash with its flag set is left out rather than written.
      if (DataModelHash != null && __isset.dataModelHash) {
        field.Name = "dataModelHash";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DataModelHash);
        oprot.WriteFieldEnd();
      }
      // With ServerTime set to 1000, this writes a field header with type i64 and id 6, then
      // WriteI64(1000), then the field end.
      if (__isset.serverTime) {
        field.Name = "serverTime";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ServerTime);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the reader's loop in Read, so it must follow the last field.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Null strings append nothing and unset numbers print as 0, so here absent and zero look
    /// alike.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LoginResponse(");
      __sb.Append("OauthToken: ");
      __sb.Append(OauthToken);
      __sb.Append(",SessionId: ");
      __sb.Append(SessionId);
      __sb.Append(",DataModelUrl: ");
      __sb.Append(DataModelUrl);
      __sb.Append(",DataModelVersion: ");
      __sb.Append(DataModelVersion);
      __sb.Append(",DataModelHash: ");
      __sb.Append(DataModelHash);
      __sb.Append(",ServerTime: ");
      __sb.Append(ServerTime);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
