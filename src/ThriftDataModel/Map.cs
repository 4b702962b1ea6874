/*
 * Holds a Map record of nine fields, two strings, six integers and a bool, and reads or writes it
 * through a Thrift protocol. Every setter raises its flag in __isset, and Read assigns through the
 * setters as fields arrive. Write emits fields 1 to 9 in order for each flag that is set; MapName
 * and MapAsset must also be non-null. ToString shows all nine whatever their flags.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class Map : TAbstractBase, TBase
  {
    private int _mapId;
    public int MapId
    {
      get
      {
        return _mapId;
      }
      set
      {
        __isset.mapId = true;
        this._mapId = value;
      }
    }

    private string _mapName;
    public string MapName
    {
      get
      {
        return _mapName;
      }
      set
      {
        __isset.mapName = true;
        this._mapName = value;
      }
    }

    private string _mapAsset;
    public string MapAsset
    {
      get
      {
        return _mapAsset;
      }
      set
      {
        __isset.mapAsset = true;
        this._mapAsset = value;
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
    /// Order is stored and sent as given; nothing here sorts by it or checks that it is unique.
    /// </summary>
    private int _order;
    public int Order
    {
      get
      {
        return _order;
      }
      set
      {
        __isset.order = true;
        this._order = value;
      }
    }

    private int _cinematicId;
    public int CinematicId
    {
      get
      {
        return _cinematicId;
      }
      set
      {
        __isset.cinematicId = true;
        this._cinematicId = value;
      }
    }

    private int _rewardId;
    public int RewardId
    {
      get
      {
        return _rewardId;
      }
      set
      {
        __isset.rewardId = true;
        this._rewardId = value;
      }
    }

    private int _rewardCount;
    public int RewardCount
    {
      get
      {
        return _rewardCount;
      }
      set
      {
        __isset.rewardCount = true;
        this._rewardCount = value;
      }
    }

    /// <summary>
    /// A bool cannot be null, so IsSpecial = false marks the field and Write sends an explicit
    /// false. An untouched IsSpecial is omitted and reads as false.
    /// </summary>
    private bool _isSpecial;
    public bool IsSpecial
    {
      get
      {
        return _isSpecial;
      }
      set
      {
        __isset.isSpecial = true;
        this._isSpecial = value;
      }
    }


    /// <summary>
    /// Flags are public. Clearing one hides the field from Write while the value stays, and Read
    /// never clears any.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool mapId;
      public bool mapName;
      public bool mapAsset;
      public bool bundleId;
      public bool order;
      public bool cinematicId;
      public bool rewardId;
      public bool rewardCount;
      public bool isSpecial;
    }

    public Map() {
    }

    /// <summary>
    /// Reads into the existing instance. Fields absent from the stream keep their current values
    /// and flags, and a repeated ID overwrites the earlier value.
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
            if (field.Type == TType.I32) {
              MapId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              MapName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              MapAsset = iprot.ReadString();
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
              Order = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              CinematicId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              RewardId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              RewardCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // ID 9 is the only bool. If it arrives with another type, it is skipped and IsSpecial
          // stays as it was.
          case 9:
            if (field.Type == TType.Bool) {
              IsSpecial = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Extra or unknown IDs are consumed and dropped, so they do not survive a Read followed
          // by a Write.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Pairs with ReadFieldBegin for every field, skipped ones included.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Map");
      oprot.WriteStructBegin(struc);
      // A single TField is rewritten for each field before it is used.
      TField field = new TField();
      // Example: with MapId = 3, MapName = null and IsSpecial = false, Write emits field 1 as I32
      // 3, omits field 2 despite its flag, emits field 9 as false, then the stop marker.
      if (__isset.mapId) {
        field.Name = "mapId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MapId);
        oprot.WriteFieldEnd();
      }
      if (MapName != null && __isset.mapName) {
        field.Name = "mapName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MapName);
        oprot.WriteFieldEnd();
      }
      if (MapAsset != null && __isset.mapAsset) {
        field.Name = "mapAsset";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MapAsset);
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
      if (__isset.order) {
        field.Name = "order";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Order);
        oprot.WriteFieldEnd();
      }
      if (__isset.cinematicId) {
        field.Name = "cinematicId";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CinematicId);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardId) {
        field.Name = "rewardId";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardId);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardCount) {
        field.Name = "rewardCount";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.isSpecial) {
        field.Name = "isSpecial";
        field.Type = TType.Bool;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsSpecial);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the reader's field loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// The bool prints as True or False, null strings add nothing after their labels, and unset
    /// integers show 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Map(");
      __sb.Append("MapId: ");
      __sb.Append(MapId);
      __sb.Append(",MapName: ");
      __sb.Append(MapName);
      __sb.Append(",MapAsset: ");
      __sb.Append(MapAsset);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(",Order: ");
      __sb.Append(Order);
      __sb.Append(",CinematicId: ");
      __sb.Append(CinematicId);
      __sb.Append(",RewardId: ");
      __sb.Append(RewardId);
      __sb.Append(",RewardCount: ");
      __sb.Append(RewardCount);
      __sb.Append(",IsSpecial: ");
      __sb.Append(IsSpecial);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
