/*
 * Models a store category with an id, a name, an asset name, a bundle id, a priority and an
 * enabled flag, and reads and writes it as a Thrift struct. Properties record each assignment in
 * the public __isset struct. Read assigns through them as it decodes fields 1 to 6. Write emits
 * only the flagged fields, in ID order, and also skips null strings. Unknown or mistyped fields in
 * the input are skipped rather than rejected, so a stream from a peer with a wider or differing
 * schema still decodes. ToString shows all six values regardless of the flags.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class StoreCategory : TAbstractBase, TBase
  {
    private int _id;
    public int Id
    {
      get
      {
        return _id;
      }
      set
      {
        __isset.id = true;
        this._id = value;
      }
    }

    private string _name;
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        // A null assignment still raises the flag, but Write will not send the field because of
        // its null check.
        __isset.name = true;
        this._name = value;
      }
    }

    private string _assetName;
    public string AssetName
    {
      get
      {
        return _assetName;
      }
      set
      {
        __isset.assetName = true;
        this._assetName = value;
      }
    }

    private int _bundleId;
    public int BundleId
    {
      get
      {
        return _bundleId;
      }
      set
      {
        __isset.bundleId = true;
        this._bundleId = value;
      }
    }

    private int _priority;
    public int Priority
    {
      get
      {
        return _priority;
      }
      set
      {
        __isset.priority = true;
        this._priority = value;
      }
    }

    /// <summary>
    /// A bool defaults to false, so only __isset.isEnabled tells an explicit false from a value
    /// that was never received.
    /// </summary>
    private bool _isEnabled;
    public bool IsEnabled
    {
      get
      {
        return _isEnabled;
      }
      set
      {
        __isset.isEnabled = true;
        this._isEnabled = value;
      }
    }


    /// <summary>
    /// This is a public field of struct type, so callers can change a flag in place, for example
    /// __isset.name = false to stop Name from being written.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool name;
      public bool assetName;
      public bool bundleId;
      public bool priority;
      public bool isEnabled;
    }

    public StoreCategory() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Reads one field header per pass; the Stop type is the loop's only exit.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              AssetName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              Priority = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // IsEnabled needs the Bool wire type; an I32 sent as ID 6 is skipped, not converted.
            if (field.Type == TType.Bool) {
              IsEnabled = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any ID below 1 or above 6 lands here and is skipped.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("StoreCategory");
      oprot.WriteStructBegin(struc);
      // A single TField instance is refilled for each field that is emitted.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // A string needs both the flag and a non-null value; the integers and the bool need only the
      // flag.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (AssetName != null && __isset.assetName) {
        field.Name = "assetName";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AssetName);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      if (__isset.priority) {
        field.Name = "priority";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Priority);
        oprot.WriteFieldEnd();
      }
      // An explicitly set false is written; an unset IsEnabled is omitted and decodes as false on
      // a fresh object.
      if (__isset.isEnabled) {
        field.Name = "isEnabled";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsEnabled);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// IsEnabled prints as True or False, and a null Name or AssetName leaves an empty gap after
    /// its label.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("StoreCategory(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",AssetName: ");
      __sb.Append(AssetName);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(",Priority: ");
      __sb.Append(Priority);
      __sb.Append(",IsEnabled: ");
      __sb.Append(IsEnabled);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
