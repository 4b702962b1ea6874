/*
 * Represents an Item record of nine fields and moves it through a Thrift protocol: four strings,
 * four integers and an ItemType value. Each setter flips the matching flag in __isset, and Read
 * walks the incoming fields and assigns through those setters. Write emits, in ID order 1 to 9,
 * only the fields whose flag is set; the four strings must also be non-null. ToString reports all
 * nine regardless of flags.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class Item : TAbstractBase, TBase
  {
    private int _id;
    public int Id
    {
      get
      {
        return _id;
      }
      // Setting Id to 0 still marks it set, so Write sends a 0 rather than omitting the field.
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
        __isset.name = true;
        this._name = value;
      }
    }

    private string _displayName;
    public string DisplayName
    {
      get
      {
        return _displayName;
      }
      set
      {
        __isset.displayName = true;
        this._displayName = value;
      }
    }

    private string _description;
    public string Description
    {
      get
      {
        return _description;
      }
      set
      {
        __isset.description = true;
        this._description = value;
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

    /// <summary>
    /// An enum held as its integer value. Until assigned, it is whichever member equals 0, or plain
    /// 0 if no member does.
    /// </summary>
    private ThriftProtocol.ItemType _productType;
    public ThriftProtocol.ItemType ProductType
    {
      get
      {
        return _productType;
      }
      set
      {
        __isset.productType = true;
        this._productType = value;
      }
    }

    private int _maxValue;
    public int MaxValue
    {
      get
      {
        return _maxValue;
      }
      set
      {
        __isset.maxValue = true;
        this._maxValue = value;
      }
    }

    private int _rechargeRate;
    public int RechargeRate
    {
      get
      {
        return _rechargeRate;
      }
      set
      {
        __isset.rechargeRate = true;
        this._rechargeRate = value;
      }
    }


    /// <summary>
    /// Public flags: a caller can clear one to keep a field out of Write without touching its
    /// value, or set one to send a value type's default.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool name;
      public bool displayName;
      public bool description;
      public bool assetName;
      public bool bundleId;
      public bool productType;
      public bool maxValue;
      public bool rechargeRate;
    }

    public Item() {
    }

    /// <summary>
    /// Fields not found in the stream are left untouched, flags included; calling Read on a fresh
    /// Item yields only what was sent. If an ID repeats, the later value wins.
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
        // Each case checks the wire type before reading. A mismatch or unknown ID goes to
        // TProtocolUtil.Skip, which consumes that value so the next ReadFieldBegin lands on the
        // following field.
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
              DisplayName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              AssetName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              // The cast does no range check, so an integer with no matching ItemType member is
              // stored as is and Write sends it back unchanged.
              ProductType = (ThriftProtocol.ItemType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              MaxValue = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              RechargeRate = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, skipped ones too, pairing each ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Item");
      oprot.WriteStructBegin(struc);
      // The same TField instance serves every field; each block overwrites all three of its
      // members first.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      // Strings need both a set flag and a non-null value. For example, DisplayName = null
      // followed by Write omits field 3 even though its flag is true.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (DisplayName != null && __isset.displayName) {
        field.Name = "displayName";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DisplayName);
        oprot.WriteFieldEnd();
      }
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (AssetName != null && __isset.assetName) {
        field.Name = "assetName";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AssetName);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      if (__isset.productType) {
        field.Name = "productType";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        // Converts the enum back to the integer form that Read expects for ID 7.
        oprot.WriteI32((int)ProductType);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxValue) {
        field.Name = "maxValue";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxValue);
        oprot.WriteFieldEnd();
      }
      if (__isset.rechargeRate) {
        field.Name = "rechargeRate";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RechargeRate);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the struct; the reader's loop depends on it to finish.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Unset strings add nothing after their labels and unset integers print 0. ProductType prints
    /// its member name, or the number when no member matches.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Item(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",DisplayName: ");
      __sb.Append(DisplayName);
      __sb.Append(",Description: ");
      __sb.Append(Description);
      __sb.Append(",AssetName: ");
      __sb.Append(AssetName);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(",ProductType: ");
      __sb.Append(ProductType);
      __sb.Append(",MaxValue: ");
      __sb.Append(MaxValue);
      __sb.Append(",RechargeRate: ");
      __sb.Append(RechargeRate);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
