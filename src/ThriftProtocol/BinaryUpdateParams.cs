/*
 * Carries two optional strings, an update URL and a minimum client version, to and from a Thrift
 * struct. Each property setter raises its own flag in __isset. Read assigns through those setters
 * when field 1 or 2 arrives as a String. Write emits a field only when its flag is set and its
 * value is non-null, so either field, both or neither may travel.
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
  public class BinaryUpdateParams : TAbstractBase, TBase
  {
    private string _updateUrl;
    private string _minClientVersion;
    
    [Serializable]
    public struct Isset {
      public bool updateUrl;
      public bool minClientVersion;
    }
    
    /// <summary>
    /// Flags are independent: setting UpdateUrl alone produces a struct with field 1 only.
    /// </summary>
    public Isset __isset;

    public BinaryUpdateParams() {
    }

    public string UpdateUrl {
      get {
        return _updateUrl;
      }
      set {
        __isset.updateUrl = true;
        this._updateUrl = value;
      }
    }

    public string MinClientVersion {
      get {
        return _minClientVersion;
      }
      set {
        __isset.minClientVersion = true;
        this._minClientVersion = value;
      }
    }

    /// <summary>
    /// Nothing is reset at the start, so a field missing from the stream keeps whatever value and
    /// flag the instance already had.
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
            if (field.Type == TType.String) {
              UpdateUrl = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              MinClientVersion = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs and mismatched types are both skipped silently; no error is raised.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("BinaryUpdateParams");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (UpdateUrl != null && __isset.updateUrl) {
        field.Name = "updateUrl";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(UpdateUrl);
        oprot.WriteFieldEnd();
      }
      // Emitted after field 1, keeping output in ascending ID order; the reader matches by ID, so
      // decoding does not depend on that order.
      if (MinClientVersion != null && __isset.minClientVersion) {
        field.Name = "minClientVersion";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MinClientVersion);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("BinaryUpdateParams(");
      __sb.Append("UpdateUrl: ");
      __sb.Append(UpdateUrl);
      __sb.Append(",MinClientVersion: ");
      __sb.Append(MinClientVersion);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
