/*
 * Carries an event id and a list of strings named friends as a Thrift struct, moving it to and
 * from a TProtocol stream. Each property setter raises its __isset flag. Read assigns through
 * those setters, so every field it receives is marked present. Write emits only flagged fields, in
 * id order: eventId as field 1 (i32) and friends as field 2 (list of strings). Read accepts the
 * fields in any order.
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
  public class GetFBLeadersRequest : TAbstractBase, TBase
  {
    private int _eventId;
    private List<string> _friends;
    
    [Serializable]
    public struct Isset {
      public bool eventId;
      public bool friends;
    }
    
    /// <summary>
    /// Public, so a caller can clear a flag to leave a field out of Write without changing its
    /// value; a new instance has both flags false.
    /// </summary>
    public Isset __isset;

    public GetFBLeadersRequest() {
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

    public List<string> Friends {
      get {
        return _friends;
      }
      set {
        __isset.friends = true;
        this._friends = value;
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
        // Unknown ids, and known ids with an unexpected wire type, are skipped rather than
        // failing.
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
            if (field.Type == TType.List) {
              {
                // Assigning through the setter marks friends present even if the list arrives
                // empty; strings are then appended through the getter, and duplicates are kept.
                Friends = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = iprot.ReadString();
                  Friends.Add(_elem2);
                }
                iprot.ReadListEnd();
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
      TStruct struc = new TStruct("GetFBLeadersRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.eventId) {
        field.Name = "eventId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EventId);
        oprot.WriteFieldEnd();
      }
      if (Friends != null && __isset.friends) {
        field.Name = "friends";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // For Friends = ["a", "b"] this writes a list header of type string with count 2, then
          // the two strings; an empty list writes count 0 and no elements.
          oprot.WriteListBegin(new TList(TType.String, Friends.Count));
          foreach (string _iter3 in Friends)
          {
            oprot.WriteString(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GetFBLeadersRequest(");
      __sb.Append("EventId: ");
      __sb.Append(EventId);
      __sb.Append(",Friends: ");
      __sb.Append(Friends);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
