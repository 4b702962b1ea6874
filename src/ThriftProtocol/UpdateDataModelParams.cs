/*
 * Carries a string URL as Thrift field 1 and an int version as field 2, and moves both to and from
 * a TProtocol. The property setters and Read mark each field's flag in __isset. Write sends only
 * the fields whose flag is set, so a value counts as present only after it has been assigned.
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
  /// Where to fetch the data model the server now expects.
  /// </summary>
  [Serializable]
  public class UpdateDataModelParams : TAbstractBase, TBase
  {
    private string _dataModelUrl;
    private int _dataModelVersion;
    
    [Serializable]
    public struct Isset {
      public bool dataModelUrl;
      public bool dataModelVersion;
    }
    
    /// <summary>
    /// The flags are public, so a caller can clear one to leave that field out of Write without
    /// changing its value.
    /// </summary>
    public Isset __isset;

    public UpdateDataModelParams() {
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

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Fields may come in any order and the loop runs until the Stop marker. A field with an
      // unknown ID or an unexpected wire type is skipped, so input carrying extra fields still
      // parses.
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
              // Assigning through the property, not the backing field, marks the field as
              // received.
              DataModelUrl = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              DataModelVersion = iprot.ReadI32();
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
      TStruct struc = new TStruct("UpdateDataModelParams");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The URL goes out only when it is both flagged and non-null. The version goes out whenever
      // it is flagged, including a value of 0.
      if (DataModelUrl != null && __isset.dataModelUrl) {
        field.Name = "dataModelUrl";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DataModelUrl);
        oprot.WriteFieldEnd();
      }
      if (__isset.dataModelVersion) {
        field.Name = "dataModelVersion";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DataModelVersion);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the struct on the wire, and Read's loop waits for it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Both values are printed whether or not they were set. An unset version shows as 0 and an
    /// unset URL adds no text.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("UpdateDataModelParams(");
      __sb.Append("DataModelUrl: ");
      __sb.Append(DataModelUrl);
      __sb.Append(",DataModelVersion: ");
      __sb.Append(DataModelVersion);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
