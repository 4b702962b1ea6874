using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel {
  #if !SILVERLIGHT
  [Serializable]
  #endif
  public class WeaponMelee : TAbstractBase, TBase
  {
    public int WeaponId { get; set; }

    public string Weapon { get; set; }

    public string Asset { get; set; }

    public string Type { get; set; }

    public string Name { get; set; }

    public int Rarity { get; set; }

    public int DpMin { get; set; }

    public int DpMax { get; set; }

    public int MaxLevel { get; set; }

    private string _energonAffinity;
    public string EnergonAffinity
    {
      get
      {
        return _energonAffinity;
      }
      set
      {
        __isset.energonAffinity = true;
        this._energonAffinity = value;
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

    public string ThumbnailAsset { get; set; }

    private bool _isDefault;
    public bool IsDefault
    {
      get
      {
        return _isDefault;
      }
      set
      {
        __isset.isDefault = true;
        this._isDefault = value;
      }
    }

    private int _minSellPrice;
    public int MinSellPrice
    {
      get
      {
        return _minSellPrice;
      }
      set
      {
        __isset.minSellPrice = true;
        this._minSellPrice = value;
      }
    }

    private int _maxSellPrice;
    public int MaxSellPrice
    {
      get
      {
        return _maxSellPrice;
      }
      set
      {
        __isset.maxSellPrice = true;
        this._maxSellPrice = value;
      }
    }

    private string _audioType;
    public string AudioType
    {
      get
      {
        return _audioType;
      }
      set
      {
        __isset.audioType = true;
        this._audioType = value;
      }
    }

    private int _characterReqId;
    public int CharacterReqId
    {
      get
      {
        return _characterReqId;
      }
      set
      {
        __isset.characterReqId = true;
        this._characterReqId = value;
      }
    }

    private int _characterGroupId = -1;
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

    private int _affinityId = -1;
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


    public Isset __isset;
    #if !SILVERLIGHT
    [Serializable]
    #endif
    public struct Isset {
      public bool energonAffinity;
      public bool bundleId;
      public bool gearMod1;
      public bool gearMod2;
      public bool gearMod3;
      public bool gearMod4;
      public bool gearMod5;
      public bool gearMod6;
      public bool isDefault;
      public bool minSellPrice;
      public bool maxSellPrice;
      public bool audioType;
      public bool characterReqId;
      public bool characterGroupId;
      public bool affinityId;
      public bool affinityWeight;
    }

    public WeaponMelee() {
      this._characterGroupId = -1;
      this.__isset.characterGroupId = true;
      this._affinityId = -1;
      this.__isset.affinityId = true;
    }

    public WeaponMelee(int weaponId, string weapon, string asset, string type, string name, int rarity, int dpMin, int dpMax, int maxLevel, string thumbnailAsset) : this() {
      this.WeaponId = weaponId;
      this.Weapon = weapon;
      this.Asset = asset;
      this.Type = type;
      this.Name = name;
      this.Rarity = rarity;
      this.DpMin = dpMin;
      this.DpMax = dpMax;
      this.MaxLevel = maxLevel;
      this.ThumbnailAsset = thumbnailAsset;
    }

    public void Read (TProtocol iprot)
    {
      bool isset_weaponId = false;
      bool isset_weapon = false;
      bool isset_asset = false;
      bool isset_type = false;
      bool isset_name = false;
      bool isset_rarity = false;
      bool isset_dpMin = false;
      bool isset_dpMax = false;
      bool isset_maxLevel = false;
      bool isset_thumbnailAsset = false;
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
            if (field.Type == TType.I32) {
              WeaponId = iprot.ReadI32();
              isset_weaponId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Weapon = iprot.ReadString();
              isset_weapon = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Asset = iprot.ReadString();
              isset_asset = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Type = iprot.ReadString();
              isset_type = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
              isset_name = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Rarity = iprot.ReadI32();
              isset_rarity = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              DpMin = iprot.ReadI32();
              isset_dpMin = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              DpMax = iprot.ReadI32();
              isset_dpMax = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              MaxLevel = iprot.ReadI32();
              isset_maxLevel = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.String) {
              EnergonAffinity = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              GearMod1 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              GearMod2 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.I32) {
              GearMod3 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.I32) {
              GearMod4 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.I32) {
              GearMod5 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.I32) {
              GearMod6 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.String) {
              ThumbnailAsset = iprot.ReadString();
              isset_thumbnailAsset = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.Bool) {
              IsDefault = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == TType.I32) {
              MinSellPrice = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 27:
            if (field.Type == TType.I32) {
              MaxSellPrice = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 28:
            if (field.Type == TType.String) {
              AudioType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 29:
            if (field.Type == TType.I32) {
              CharacterReqId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 30:
            if (field.Type == TType.I32) {
              CharacterGroupId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 31:
            if (field.Type == TType.I32) {
              AffinityId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 32:
            if (field.Type == TType.Double) {
              AffinityWeight = iprot.ReadDouble();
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
      if (!isset_weaponId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_weapon)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_asset)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_type)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_name)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_rarity)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_dpMin)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_dpMax)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_maxLevel)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_thumbnailAsset)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WeaponMelee");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "weaponId";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(WeaponId);
      oprot.WriteFieldEnd();
      field.Name = "weapon";
      field.Type = TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Weapon);
      oprot.WriteFieldEnd();
      field.Name = "asset";
      field.Type = TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Asset);
      oprot.WriteFieldEnd();
      field.Name = "type";
      field.Type = TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
      field.Name = "name";
      field.Type = TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
      field.Name = "rarity";
      field.Type = TType.I32;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Rarity);
      oprot.WriteFieldEnd();
      field.Name = "dpMin";
      field.Type = TType.I32;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(DpMin);
      oprot.WriteFieldEnd();
      field.Name = "dpMax";
      field.Type = TType.I32;
      field.ID = 11;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(DpMax);
      oprot.WriteFieldEnd();
      field.Name = "maxLevel";
      field.Type = TType.I32;
      field.ID = 14;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(MaxLevel);
      oprot.WriteFieldEnd();
      if (EnergonAffinity != null && __isset.energonAffinity) {
        field.Name = "energonAffinity";
        field.Type = TType.String;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EnergonAffinity);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod1) {
        field.Name = "gearMod1";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod1);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod2) {
        field.Name = "gearMod2";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod2);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod3) {
        field.Name = "gearMod3";
        field.Type = TType.I32;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod3);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod4) {
        field.Name = "gearMod4";
        field.Type = TType.I32;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod4);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod5) {
        field.Name = "gearMod5";
        field.Type = TType.I32;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod5);
        oprot.WriteFieldEnd();
      }
      if (__isset.gearMod6) {
        field.Name = "gearMod6";
        field.Type = TType.I32;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GearMod6);
        oprot.WriteFieldEnd();
      }
      field.Name = "thumbnailAsset";
      field.Type = TType.String;
      field.ID = 24;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ThumbnailAsset);
      oprot.WriteFieldEnd();
      if (__isset.isDefault) {
        field.Name = "isDefault";
        field.Type = TType.Bool;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsDefault);
        oprot.WriteFieldEnd();
      }
      if (__isset.minSellPrice) {
        field.Name = "minSellPrice";
        field.Type = TType.I32;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MinSellPrice);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxSellPrice) {
        field.Name = "maxSellPrice";
        field.Type = TType.I32;
        field.ID = 27;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxSellPrice);
        oprot.WriteFieldEnd();
      }
      if (AudioType != null && __isset.audioType) {
        field.Name = "audioType";
        field.Type = TType.String;
        field.ID = 28;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AudioType);
        oprot.WriteFieldEnd();
      }
      if (__isset.characterReqId) {
        field.Name = "characterReqId";
        field.Type = TType.I32;
        field.ID = 29;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CharacterReqId);
        oprot.WriteFieldEnd();
      }
      if (__isset.characterGroupId) {
        field.Name = "characterGroupId";
        field.Type = TType.I32;
        field.ID = 30;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CharacterGroupId);
        oprot.WriteFieldEnd();
      }
      if (__isset.affinityId) {
        field.Name = "affinityId";
        field.Type = TType.I32;
        field.ID = 31;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AffinityId);
        oprot.WriteFieldEnd();
      }
      if (__isset.affinityWeight) {
        field.Name = "affinityWeight";
        field.Type = TType.Double;
        field.ID = 32;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(AffinityWeight);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("WeaponMelee(");
      __sb.Append("WeaponId: ");
      __sb.Append(WeaponId);
      __sb.Append(",Weapon: ");
      __sb.Append(Weapon);
      __sb.Append(",Asset: ");
      __sb.Append(Asset);
      __sb.Append(",Type: ");
      __sb.Append(Type);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",Rarity: ");
      __sb.Append(Rarity);
      __sb.Append(",DpMin: ");
      __sb.Append(DpMin);
      __sb.Append(",DpMax: ");
      __sb.Append(DpMax);
      __sb.Append(",MaxLevel: ");
      __sb.Append(MaxLevel);
      __sb.Append(",EnergonAffinity: ");
      __sb.Append(EnergonAffinity);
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
      __sb.Append(",IsDefault: ");
      __sb.Append(IsDefault);
      __sb.Append(",MinSellPrice: ");
      __sb.Append(MinSellPrice);
      __sb.Append(",MaxSellPrice: ");
      __sb.Append(MaxSellPrice);
      __sb.Append(",AudioType: ");
      __sb.Append(AudioType);
      __sb.Append(",CharacterReqId: ");
      __sb.Append(CharacterReqId);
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
