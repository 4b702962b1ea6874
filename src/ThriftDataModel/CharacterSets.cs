/*
 * Thrift-serialisable record with four fields: a character requirement id, a set name, an asset
 * and a bundle id. Each property setter raises a matching flag in __isset. Read consumes fields
 * until Stop, dispatching on field id and skipping unknown ids or wrong types. Write emits only
 * flagged fields, and flagged strings only when non-null. An int assigned 0 through its setter is
 * written, but one never assigned is omitted. ToString prints all four values regardless of flags.
 */
using UnityEngine;
using System;

namespace ThriftDataModel{
  [Serializable]
  public class CharacterSets : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase{
    private int _characterReqId;
    private string _setName;
    private string _asset;
    private int _bundleId;
    
    /// <summary>
    /// Public and serialisable, so flags can also be set or cleared directly, which changes what
    /// Write emits.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool characterReqId;
      public bool setName;
      public bool asset;
      public bool bundleId;
    }
  public CharacterSets() {
  }

  public int CharacterReqId {
    get {
      return _characterReqId;
    }
    set {
      // Every setter follows this pattern: flag first, then store, so any assignment marks the
      // field as present.
      __isset.characterReqId = true;
      this._characterReqId = value;
    }
  }

  public string SetName {
    get {
      return _setName;
    }
    set {
      __isset.setName = true;
      this._setName = value;
    }
  }

  public string Asset {
    get {
      return _asset;
    }
    set {
      __isset.asset = true;
      this._asset = value;
    }
  }

  public int BundleId {
    get {
      return _bundleId;
    }
    set {
      __isset.bundleId = true;
      this._bundleId = value;
    }
  }

  public void Read (Thrift.Protocol.TProtocol iprot)
  {
    iprot.ReadStructBegin();
    while (true)
    {
      Thrift.Protocol.TField field = iprot.ReadFieldBegin();
      // Stop ends the struct; fields before it may arrive in any order.
      if (field.Type == Thrift.Protocol.TType.Stop) { 
        break;
      }
      switch (field.ID)
      {
        // Ids 1 to 4 and their types match those Write uses, so written data reads back into the
        // same properties.
        case 1:
          if (field.Type == Thrift.Protocol.TType.I32) {
            // Assigning through the property sets the flag, so a field read here is written again
            // by Write.
            CharacterReqId = iprot.ReadI32();
          } else { 
            // A known id with an unexpected type is skipped, leaving that field unset rather than
            // failing.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 2:
          if (field.Type == Thrift.Protocol.TType.String) {
            SetName = iprot.ReadString();
          } else { 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 3:
          if (field.Type == Thrift.Protocol.TType.String) {
            Asset = iprot.ReadString();
          } else { 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 4:
          if (field.Type == Thrift.Protocol.TType.I32) {
            BundleId = iprot.ReadI32();
          } else { 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        default: 
          // Unknown ids are skipped, so data carrying extra fields still reads.
          Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
          break;
      }
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("CharacterSets");
    oprot.WriteStructBegin(struc);
    // One TField instance is reused, with name, type and id overwritten for each field.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (__isset.characterReqId) {
      field.Name = "characterReqId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(CharacterReqId);
      oprot.WriteFieldEnd();
    }
    // A null string is left out even when its flag is set.
    if (SetName != null && __isset.setName) {
      field.Name = "setName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SetName);
      oprot.WriteFieldEnd();
    }
    if (Asset != null && __isset.asset) {
      field.Name = "asset";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Asset);
      oprot.WriteFieldEnd();
    }
    if (__isset.bundleId) {
      field.Name = "bundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(BundleId);
      oprot.WriteFieldEnd();
    }
    // Writes the Stop marker that ends Read's loop.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    System.Text.StringBuilder __sb = new System.Text.StringBuilder("CharacterSets(");
    __sb.Append("CharacterReqId: ");
    __sb.Append(CharacterReqId);
    __sb.Append(",SetName: ");
    __sb.Append(SetName);
    __sb.Append(",Asset: ");
    __sb.Append(Asset);
    __sb.Append(",BundleId: ");
    __sb.Append(BundleId);
    __sb.Append(")");
    return __sb.ToString();
  }

}
}
