/*
 * Stores one record of eleven fields, integers and strings, and moves it to and from a Thrift
 * protocol. Property setters raise flags in __isset. Read fills the properties through those
 * setters until the stop marker, skipping fields with unknown IDs or unexpected types, so the
 * flags reflect what was received. Write emits fields 1 to 11 in order, integers when flagged and
 * strings when flagged and non-null, then the stop marker. ToString prints every value regardless
 * of flags.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class Gacha : TAbstractBase, TBase
  {
    private int _gachaId;
    public int GachaId
    {
      get
      {
        return _gachaId;
      }
      set
      {
        __isset.gachaId = true;
        this._gachaId = value;
      }
    }

    /// <summary>
    /// GachaType is a plain int, not an enum, so no cast happens on read or write and any value is
    /// stored.
    /// </summary>
    private int _gachaType;
    public int GachaType
    {
      get
      {
        return _gachaType;
      }
      set
      {
        __isset.gachaType = true;
        this._gachaType = value;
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

    private string _asset;
    public string Asset
    {
      get
      {
        return _asset;
      }
      set
      {
        __isset.asset = true;
        this._asset = value;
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
    /// DetailsURL is held as text only; nothing here validates or opens it.
    /// </summary>
    private string _detailsURL;
    public string DetailsURL
    {
      get
      {
        return _detailsURL;
      }
      set
      {
        __isset.detailsURL = true;
        this._detailsURL = value;
      }
    }

    private int _displayOrder;
    public int DisplayOrder
    {
      get
      {
        return _displayOrder;
      }
      set
      {
        __isset.displayOrder = true;
        this._displayOrder = value;
      }
    }

    /// <summary>
    /// CountDown is stored and sent as given. Nothing in this class decrements it or relates it to
    /// StartAt or EndAt.
    /// </summary>
    private int _countDown;
    public int CountDown
    {
      get
      {
        return _countDown;
      }
      set
      {
        __isset.countDown = true;
        this._countDown = value;
      }
    }

    /// <summary>
    /// StartAt and EndAt are unparsed strings, and no format is enforced on read or write.
    /// </summary>
    private string _startAt;
    public string StartAt
    {
      get
      {
        return _startAt;
      }
      set
      {
        __isset.startAt = true;
        this._startAt = value;
      }
    }

    private string _endAt;
    public string EndAt
    {
      get
      {
        return _endAt;
      }
      set
      {
        __isset.endAt = true;
        this._endAt = value;
      }
    }


    /// <summary>
    /// Because __isset is a public struct field, its flags can be changed in place. Clearing one
    /// drops that field from Write without altering the stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool gachaId;
      public bool gachaType;
      public bool name;
      public bool description;
      public bool asset;
      public bool bundleId;
      public bool detailsURL;
      public bool displayOrder;
      public bool countDown;
      public bool startAt;
      public bool endAt;
    }

    /// <summary>
    /// A new instance has all flags false, so Write on it produces only the stop marker.
    /// </summary>
    public Gacha() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      // Nothing is reset before reading, so a reused instance keeps its earlier values for IDs the
      // stream does not carry.
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // If an ID repeats, the later value wins, because each case simply reassigns the property.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              GachaId = iprot.ReadI32();
            } else { 
              // On a type mismatch the value is skipped, consuming its bytes so the following
              // header lines up. GachaId and its flag are left untouched.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              GachaType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              // An empty string received here counts as set and is written back as empty, unlike
              // null.
              Name = iprot.ReadString();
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
              Asset = iprot.ReadString();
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
            if (field.Type == TType.String) {
              DetailsURL = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              DisplayOrder = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            // CountDown accepts only the I32 wire type; any other type leaves it unchanged.
            if (field.Type == TType.I32) {
              CountDown = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.String) {
              StartAt = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.String) {
              EndAt = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs other than 1 to 11 are skipped, not rejected.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called for every field header read, including skipped ones, so begin and end calls stay
        // paired.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Gacha");
      oprot.WriteStructBegin(struc);
      // The single TField is overwritten for each field. Each block must set Name, Type and ID
      // together, or the previous field's values would carry into the header.
      TField field = new TField();
      if (__isset.gachaId) {
        field.Name = "gachaId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaId);
        oprot.WriteFieldEnd();
      }
      if (__isset.gachaType) {
        field.Name = "gachaType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaType);
        oprot.WriteFieldEnd();
      }
      // Name with its flag set but a null value is left out. For example, assigning Name = null
      // and then calling Write emits no field 3.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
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
      if (Asset != null && __isset.asset) {
        field.Name = "asset";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Asset);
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
      if (DetailsURL != null && __isset.detailsURL) {
        field.Name = "detailsURL";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DetailsURL);
        oprot.WriteFieldEnd();
      }
      // DisplayOrder is written whenever its flag is set, even at 0, since integer fields have no
      // null check.
      if (__isset.displayOrder) {
        field.Name = "displayOrder";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DisplayOrder);
        oprot.WriteFieldEnd();
      }
      if (__isset.countDown) {
        field.Name = "countDown";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CountDown);
        oprot.WriteFieldEnd();
      }
      if (StartAt != null && __isset.startAt) {
        field.Name = "startAt";
        field.Type = TType.String;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StartAt);
        oprot.WriteFieldEnd();
      }
      if (EndAt != null && __isset.endAt) {
        field.Name = "endAt";
        field.Type = TType.String;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EndAt);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends Read's loop, so it is written even when every field is
      // absent.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Null strings append nothing, so an unread Name shows as "Name: " with no text, and unset
    /// integers show 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Gacha(");
      __sb.Append("GachaId: ");
      __sb.Append(GachaId);
      __sb.Append(",GachaType: ");
      __sb.Append(GachaType);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",Description: ");
      __sb.Append(Description);
      __sb.Append(",Asset: ");
      __sb.Append(Asset);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(",DetailsURL: ");
      __sb.Append(DetailsURL);
      __sb.Append(",DisplayOrder: ");
      __sb.Append(DisplayOrder);
      __sb.Append(",CountDown: ");
      __sb.Append(CountDown);
      __sb.Append(",StartAt: ");
      __sb.Append(StartAt);
      __sb.Append(",EndAt: ");
      __sb.Append(EndAt);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
