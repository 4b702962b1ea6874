/*
 * Holds a map from int keys to LeaderboardEntry structs and serializes it as Thrift field 1, a map
 * of i32 to struct. Read rebuilds the map entry by entry, letting each LeaderboardEntry read its
 * own nested struct. Write walks the keys and has each value write itself. The __isset flag raised
 * by the property setter, together with a null test, decides whether the field is emitted at all.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol
{
  [Serializable]
  public class GetFBLeadersResponse : TAbstractBase, TBase
  {
    private Dictionary<int, LeaderboardEntry> _leaderboardEntries;
    
    [Serializable]
    public struct Isset {
      public bool leaderboardEntries;
    }
    
    public Isset __isset;

    public GetFBLeadersResponse() {
    }

    public Dictionary<int, LeaderboardEntry> LeaderboardEntries {
      get {
        return _leaderboardEntries;
      }
      set {
        __isset.leaderboardEntries = true;
        this._leaderboardEntries = value;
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
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.Map) {
              {
                LeaderboardEntries = new Dictionary<int, LeaderboardEntry>();
                TMap _map0 = iprot.ReadMapBegin();
                for( int _i1 = 0; _i1 < _map0.Count; ++_i1)
                {
                  int _key2;
                  LeaderboardEntry _val3;
                  _key2 = iprot.ReadI32();
                  _val3 = new LeaderboardEntry();
                  _val3.Read(iprot);
                  // The indexer rather than Add means a key repeated in the stream keeps the last
                  // value instead of throwing.
                  LeaderboardEntries[_key2] = _val3;
                }
                iprot.ReadMapEnd();
              }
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
      TStruct struc = new TStruct("GetFBLeadersResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (LeaderboardEntries != null && __isset.leaderboardEntries) {
        field.Name = "leaderboardEntries";
        field.Type = TType.Map;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header announces the count before any entry is written, so the map must not change
          // during the loop; every value must be non-null, since Write is called on each one.
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, LeaderboardEntries.Count));
          foreach (int _iter4 in LeaderboardEntries.Keys)
          {
            oprot.WriteI32(_iter4);
            LeaderboardEntries[_iter4].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GetFBLeadersResponse(");
      __sb.Append("LeaderboardEntries: ");
      // Appends the dictionary object's own ToString, not its entries, and nothing when it is
      // null.
      __sb.Append(LeaderboardEntries);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
