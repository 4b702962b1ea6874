/*
 * Returns a map from character identifier to EquippedGear as Thrift field 1, encoded as a map of
 * string keys to struct values. Read rebuilds a new Dictionary entry by entry, letting each
 * EquippedGear decode itself from the same protocol. Write walks the dictionary's keys, writing
 * each key string followed by its value's own encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Equipment
{
  [Serializable]
  public class SetEquipmentResponse : TAbstractBase, TBase
  {
    private Dictionary<string, EquippedGear> _equipmentByCharacterId;
    
    [Serializable]
    public struct Isset {
      public bool equipmentByCharacterId;
    }
    
    public Isset __isset;

    public SetEquipmentResponse() {
    }

    public Dictionary<string, EquippedGear> EquipmentByCharacterId {
      get {
        return _equipmentByCharacterId;
      }
      set {
        __isset.equipmentByCharacterId = true;
        this._equipmentByCharacterId = value;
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
                // The dictionary is replaced, not merged, each time field 1 is read.
                EquipmentByCharacterId = new Dictionary<string, EquippedGear>();
                TMap _map0 = iprot.ReadMapBegin();
                // Exactly _map0.Count key-value pairs follow the map header, and each must be read
                // in order. The indexer assignment means a repeated key overwrites the earlier
                // entry, so the dictionary may end smaller than the count; for example, 3 pairs
                // with one key repeated give 2 entries.
                for( int _i1 = 0; _i1 < _map0.Count; ++_i1)
                {
                  string _key2;
                  EquippedGear _val3;
                  _key2 = iprot.ReadString();
                  _val3 = new EquippedGear();
                  _val3.Read(iprot);
                  EquipmentByCharacterId[_key2] = _val3;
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
      TStruct struc = new TStruct("SetEquipmentResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (EquipmentByCharacterId != null && __isset.equipmentByCharacterId) {
        field.Name = "equipmentByCharacterId";
        field.Type = TType.Map;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header count comes from Dictionary.Count, so it matches the number of pairs the
          // loop writes. Every value must be non-null, since Write is called on each one.
          oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, EquipmentByCharacterId.Count));
          foreach (string _iter4 in EquipmentByCharacterId.Keys)
          {
            oprot.WriteString(_iter4);
            EquipmentByCharacterId[_iter4].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SetEquipmentResponse(");
      __sb.Append("EquipmentByCharacterId: ");
      __sb.Append(EquipmentByCharacterId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
