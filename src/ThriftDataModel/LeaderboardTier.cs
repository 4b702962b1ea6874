/*
 * Describes a LeaderboardTier of five integers and one string, TierAsset, and reads and writes it
 * as a Thrift struct. Every setter marks its field in __isset, and Read fills the object through
 * the setters. Write emits fields 1 to 6 in order, skipping those never assigned and a TierAsset
 * that is null. The flags are the only link between what was read or assigned and what gets
 * written.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class LeaderboardTier : TAbstractBase, TBase
  {
    private int _tierId;
    public int TierId
    {
      get
      {
        return _tierId;
      }
      set
      {
        __isset.tierId = true;
        this._tierId = value;
      }
    }

    private int _eventId;
    public int EventId
    {
      get
      {
        return _eventId;
      }
      set
      {
        __isset.eventId = true;
        this._eventId = value;
      }
    }

    /// <summary>
    /// MinRank and MaxRank are stored and sent exactly as given; neither the setters nor Write
    /// compare them.
    /// </summary>
    private int _minRank;
    public int MinRank
    {
      get
      {
        return _minRank;
      }
      set
      {
        __isset.minRank = true;
        this._minRank = value;
      }
    }

    private int _maxRank;
    public int MaxRank
    {
      get
      {
        return _maxRank;
      }
      set
      {
        __isset.maxRank = true;
        this._maxRank = value;
      }
    }

    private string _tierAsset;
    public string TierAsset
    {
      get
      {
        return _tierAsset;
      }
      // Assigning null still sets the flag, but Write omits TierAsset while it is null.
      set
      {
        __isset.tierAsset = true;
        this._tierAsset = value;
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
    /// One flag per field. Write consults them; Read sets them through the properties and never
    /// clears them.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool tierId;
      public bool eventId;
      public bool minRank;
      public bool maxRank;
      public bool tierAsset;
      public bool bundleId;
    }

    public LeaderboardTier() {
    }

    /// <summary>
    /// Reads fields until the Stop marker. IDs may arrive in any order because each is dispatched
    /// by number, and if an ID repeats, the later value wins.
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
              TierId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              EventId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              MinRank = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              MaxRank = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Only ID 5 expects a string; the rest expect I32. A mismatch on any of them is skipped
          // rather than read.
          case 5:
            if (field.Type == TType.String) {
              TierAsset = iprot.ReadString();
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
          // Unknown IDs are skipped whole, so a stream carrying extra fields still parses.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("LeaderboardTier");
      oprot.WriteStructBegin(struc);
      // Reused for each field; its Name, Type and ID are all reset before each WriteFieldBegin.
      TField field = new TField();
      // Example: with TierId = 2, MinRank = 1 and MaxRank = 10 and nothing else set, Write emits
      // fields 1, 3 and 4 as I32 and then the stop marker.
      if (__isset.tierId) {
        field.Name = "tierId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TierId);
        oprot.WriteFieldEnd();
      }
      if (__isset.eventId) {
        field.Name = "eventId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EventId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minRank) {
        field.Name = "minRank";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MinRank);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxRank) {
        field.Name = "maxRank";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxRank);
        oprot.WriteFieldEnd();
      }
      // The string field is sent only when it is flagged and non-null.
      if (TierAsset != null && __isset.tierAsset) {
        field.Name = "tierAsset";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TierAsset);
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
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists all six fields regardless of flags, so an unread tier prints zeros and nothing after
    /// the TierAsset label.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LeaderboardTier(");
      __sb.Append("TierId: ");
      __sb.Append(TierId);
      __sb.Append(",EventId: ");
      __sb.Append(EventId);
      __sb.Append(",MinRank: ");
      __sb.Append(MinRank);
      __sb.Append(",MaxRank: ");
      __sb.Append(MaxRank);
      __sb.Append(",TierAsset: ");
      __sb.Append(TierAsset);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
