/*
 * Holds one armor record as eighteen typed values and moves it to and from a Thrift protocol
 * stream. Every property setter also raises a matching flag in the shared __isset struct, and
 * Write checks those flags to decide which fields go on the wire, so a value that was never
 * assigned is not sent. Read walks the incoming fields by numeric ID, assigns the known ones
 * through the same setters, and skips anything with an unknown ID or an unexpected wire type. The
 * constructor pre-sets CharacterGroupId and AffinityId to -1 and marks them present, so those two
 * are written even on a fresh object. ToString dumps every value, set or not.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  /// <summary>
  /// Field IDs 1 to 18 tie each property to its slot on the wire. Read's switch and Write's blocks
  /// must use the same ID and wire type for a property, or a round trip drops or skips that value.
  /// </summary>
  [Serializable]
  public class Armor : TAbstractBase, TBase
  {
    /// <summary>
    /// The getter cannot show whether this backing field was ever assigned. Only __isset.asset
    /// records that.
    /// </summary>
    private string _asset;
    public string Asset
    {
      get
      {
        return _asset;
      }
      set
      {
        // The flag is raised on any assignment, including null or an empty string, so the value
        // counts as set. Write still leaves out a null string through its own null check.
        __isset.asset = true;
        this._asset = value;
      }
    }

    private string _type;
    public string Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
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

    /// <summary>
    /// Rarity, like the other int properties, holds 0 until assigned. That 0 can only be told apart
    /// from a real zero through __isset.rarity.
    /// </summary>
    private int _rarity;
    public int Rarity
    {
      get
      {
        return _rarity;
      }
      set
      {
        __isset.rarity = true;
        this._rarity = value;
      }
    }

    private int _hpMin;
    public int HpMin
    {
      get
      {
        return _hpMin;
      }
      set
      {
        __isset.hpMin = true;
        this._hpMin = value;
      }
    }

    private int _hpMax;
    public int HpMax
    {
      get
      {
        return _hpMax;
      }
      set
      {
        __isset.hpMax = true;
        this._hpMax = value;
      }
    }

    private int _maxLevel;
    public int MaxLevel
    {
      get
      {
        return _maxLevel;
      }
      set
      {
        __isset.maxLevel = true;
        this._maxLevel = value;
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
    /// The six GearMod slots are separate fields with IDs 9 to 14. Each is sent only when its own
    /// flag is raised, so a reader may receive any subset of them.
    /// </summary>
    private int _gearMod1;
    public int GearMod1
    {
      get
      {
        return _gearMod1;
      }
      set
      {
        __isset.gearMod1 = true;
        this._gearMod1 = value;
      }
    }

    private int _gearMod2;
    public int GearMod2
    {
      get
      {
        return _gearMod2;
      }
      set
      {
        __isset.gearMod2 = true;
        this._gearMod2 = value;
      }
    }

    private int _gearMod3;
    public int GearMod3
    {
      get
      {
        return _gearMod3;
      }
      set
      {
        __isset.gearMod3 = true;
        this._gearMod3 = value;
      }
    }

    private int _gearMod4;
    public int GearMod4
    {
      get
      {
        return _gearMod4;
      }
      set
      {
        __isset.gearMod4 = true;
        this._gearMod4 = value;
      }
    }

    private int _gearMod5;
    public int GearMod5
    {
      get
      {
        return _gearMod5;
      }
      set
      {
        __isset.gearMod5 = true;
        this._gearMod5 = value;
      }
    }

    private int _gearMod6;
    public int GearMod6
    {
      get
      {
        return _gearMod6;
      }
      set
      {
        __isset.gearMod6 = true;
        this._gearMod6 = value;
      }
    }

    private string _thumbnailAsset;
    public string ThumbnailAsset
    {
      get
      {
        return _thumbnailAsset;
      }
      set
      {
        __isset.thumbnailAsset = true;
        this._thumbnailAsset = value;
      }
    }

    /// <summary>
    /// This starts at -1 from the constructor rather than 0. It keeps that value after Read unless
    /// the stream carries field 16 as an I32.
    /// </summary>
    private int _characterGroupId;
    public int CharacterGroupId
    {
      get
      {
        return _characterGroupId;
      }
      set
      {
        __isset.characterGroupId = true;
        this._characterGroupId = value;
      }
    }

    private int _affinityId;
    public int AffinityId
    {
      get
      {
        return _affinityId;
      }
      set
      {
        __isset.affinityId = true;
        this._affinityId = value;
      }
    }

    /// <summary>
    /// This is the only double in the struct. It travels as field 18 with wire type Double, and a
    /// field 18 sent as any other type is skipped on read.
    /// </summary>
    private double _affinityWeight;
    public double AffinityWeight
    {
      get
      {
        return _affinityWeight;
      }
      set
      {
        __isset.affinityWeight = true;
        this._affinityWeight = value;
      }
    }


    /// <summary>
    /// This field is public and mutable, so callers can clear a flag directly to stop Write from
    /// emitting a field without touching its value.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// The struct holds one bool per property, all false by default. The flags are named after the
    /// wire field names rather than the property names.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool asset;
      public bool type;
      public bool name;
      public bool rarity;
      public bool hpMin;
      public bool hpMax;
      public bool maxLevel;
      public bool bundleId;
      public bool gearMod1;
      public bool gearMod2;
      public bool gearMod3;
      public bool gearMod4;
      public bool gearMod5;
      public bool gearMod6;
      public bool thumbnailAsset;
      public bool characterGroupId;
      public bool affinityId;
      public bool affinityWeight;
    }

    /// <summary>
    /// Both -1 defaults are marked present, so a freshly built Armor writes fields 16 and 17 with
    /// -1 even if nothing else is assigned.
    /// </summary>
    public Armor() {
      this._characterGroupId = -1;
      this.__isset.characterGroupId = true;
      this._affinityId = -1;
      this.__isset.affinityId = true;
    }

    /// <summary>
    /// Read fills this instance in place. Fields absent from the stream keep whatever value and
    /// flag they already had, so reusing an object mixes old and new data.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Each loop pass reads one field header. A header of type Stop marks the end of the struct
        // and leaves the loop before any ReadFieldEnd.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch is by numeric ID only and the field name in the header plays no part, so a
        // different field name from the sender does not affect reading.
        switch (field.ID)
        {
          case 1:
            // The wire type must match exactly. For example, a field 1 arriving as I32 is skipped,
            // and Asset is left untouched with its flag unchanged.
            if (field.Type == TType.String) {
              // Assigning through the property rather than the backing field is what raises
              // __isset.asset, which makes this value eligible for Write later.
              Asset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Type = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Rarity = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              HpMin = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              HpMax = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              MaxLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              GearMod1 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              GearMod2 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              GearMod3 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              GearMod4 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I32) {
              GearMod5 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              GearMod6 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.String) {
              ThumbnailAsset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I32) {
              // This overwrites the -1 set by the constructor. The flag was already true, so it
              // stays true.
              CharacterGroupId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              AffinityId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.Double) {
              AffinityWeight = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skip consumes an unknown field's whole value, including nested containers or structs,
          // so senders with extra fields can still be read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // This runs after every handled or skipped field, so the protocol stays in step before the
        // next header is read.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Write emits fields in ascending ID order, each guarded by its presence flag. It ends with a
    /// stop marker that Read relies on to leave its loop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Armor");
      oprot.WriteStructBegin(struc);
      // One field descriptor is reused for every field. Each block overwrites Name, Type and ID
      // before WriteFieldBegin, so all three must be set together.
      TField field = new TField();
      // String fields need both a raised flag and a non-null value. Setting Asset to null leaves
      // the flag true, but this block is skipped.
      if (Asset != null && __isset.asset) {
        field.Name = "asset";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Asset);
        oprot.WriteFieldEnd();
      }
      if (Type != null && __isset.type) {
        field.Name = "type";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Type);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      // Value-type fields check only the flag, so an explicitly assigned 0 is written while an
      // untouched 0 is not.
      if (__isset.rarity) {
        field.Name = "rarity";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rarity);
        oprot.WriteFieldEnd();
      }
      if (__isset.hpMin) {
        field.Name = "hpMin";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HpMin);
        oprot.WriteFieldEnd();
      }
      if (__isset.hpMax) {
        field.Name = "hpMax";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HpMax);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxLevel) {
        field.Name = "maxLevel";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod1) {
        field.Name = "gearMod1";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod1);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod2) {
        field.Name = "gearMod2";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod2);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod3) {
        field.Name = "gearMod3";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod3);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod4) {
        field.Name = "gearMod4";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod4);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod5) {
        field.Name = "gearMod5";
        field.Type = TType.I32;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod5);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod6) {
        field.Name = "gearMod6";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod6);
        oprot.WriteFieldEnd();
      }
      if (ThumbnailAsset != null && __isset.thumbnailAsset) {
        field.Name = "thumbnailAsset";
        field.Type = TType.String;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ThumbnailAsset);
        oprot.WriteFieldEnd();
      }
      // This flag is true from construction, so field 16 is written unless a caller has cleared
      // __isset.characterGroupId.
      if (__isset.characterGroupId) {
        field.Name = "characterGroupId";
        field.Type = TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CharacterGroupId);
        oprot.WriteFieldEnd();
      }
      if (__isset.affinityId) {
        field.Name = "affinityId";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AffinityId);
        oprot.WriteFieldEnd();
      }
      if (__isset.affinityWeight) {
        field.Name = "affinityWeight";
        field.Type = TType.Double;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(AffinityWeight);
        oprot.WriteFieldEnd();
      }
      // Without this stop marker, a reader's field loop would run past the end of the struct into
      // the data that follows.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// ToString lists every property in declaration order regardless of its flag, so unset ints
    /// show 0 and unset strings show nothing. It does not reflect what Write would send.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Armor(");
      __sb.Append("Asset: ");
      // Appending a null string adds nothing, so a missing Asset appears as "Asset: ," in the
      // output.
      __sb.Append(Asset);
      __sb.Append(",Type: ");
      __sb.Append(Type);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",Rarity: ");
      __sb.Append(Rarity);
      __sb.Append(",HpMin: ");
      __sb.Append(HpMin);
      __sb.Append(",HpMax: ");
      __sb.Append(HpMax);
      __sb.Append(",MaxLevel: ");
      __sb.Append(MaxLevel);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(",GearMod1: ");
      __sb.Append(GearMod1);
      __sb.Append(",GearMod2: ");
      __sb.Append(GearMod2);
      __sb.Append(",GearMod3: ");
      __sb.Append(GearMod3);
      __sb.Append(",GearMod4: ");
      __sb.Append(GearMod4);
      __sb.Append(",GearMod5: ");
      __sb.Append(GearMod5);
      __sb.Append(",GearMod6: ");
      __sb.Append(GearMod6);
      __sb.Append(",ThumbnailAsset: ");
      __sb.Append(ThumbnailAsset);
      __sb.Append(",CharacterGroupId: ");
      __sb.Append(CharacterGroupId);
      __sb.Append(",AffinityId: ");
      __sb.Append(AffinityId);
      __sb.Append(",AffinityWeight: ");
      __sb.Append(AffinityWeight);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
