/*
 * Asks for the entries of one event between two ranks, encoded as three i32 fields: eventId (1),
 * minRank (2) and maxRank (3). Each setter raises its __isset flag; Read assigns through the
 * setters, and Write emits only flagged fields. A request built with only EventId = 5 therefore
 * serializes as field 1 plus the stop marker. Reading that back yields MinRank 0 with its flag
 * false.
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
  public class GetRangeRequest : TAbstractBase, TBase
  {
    private int _eventId;
    /// <summary>
    /// Nothing ties minRank to maxRank; the values pass through as given, including negatives or a
    /// minRank above maxRank.
    /// </summary>
    private int _minRank;
    private int _maxRank;
    
    [Serializable]
    public struct Isset {
      public bool eventId;
      public bool minRank;
      public bool maxRank;
    }
    
    public Isset __isset;

    public GetRangeRequest() {
    }

    public int EventId {
      get {
        return _eventId;
      }
      set {
        __isset.eventId = true;
        this._eventId = value;
      }
    }

    public int MinRank {
      get {
        return _minRank;
      }
      set {
        __isset.minRank = true;
        this._minRank = value;
      }
    }

    public int MaxRank {
      get {
        return _maxRank;
      }
      set {
        __isset.maxRank = true;
        this._maxRank = value;
      }
    }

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
        // A field whose id matches but whose type is not i32 is skipped, leaving that property and
        // its flag untouched.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              EventId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinRank = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              MaxRank = iprot.ReadI32();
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
      TStruct struc = new TStruct("GetRangeRequest");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; each block overwrites its name, type and id before
      // WriteFieldBegin.
      TField field = new TField();
      if (__isset.eventId) {
        field.Name = "eventId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EventId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minRank) {
        field.Name = "minRank";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MinRank);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxRank) {
        field.Name = "maxRank";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxRank);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints the raw values whatever the flags say, so an unset rank shows as 0, the same as one
    /// set to 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GetRangeRequest(");
      __sb.Append("EventId: ");
      __sb.Append(EventId);
      __sb.Append(",MinRank: ");
      __sb.Append(MinRank);
      __sb.Append(",MaxRank: ");
      __sb.Append(MaxRank);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
