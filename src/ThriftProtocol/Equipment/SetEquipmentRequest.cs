/*
 * Pairs a character instance identifier with an item instance identifier and carries both through
 * a Thrift protocol as string fields 1 and 2. Assigning a property flags it in __isset, and Write
 * sends a field only when it is flagged and non-null. Read decodes each field through the same
 * properties, so the flags mirror what arrived.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Equipment
{
  [Serializable]
  public class SetEquipmentRequest : TAbstractBase, TBase
  {
    private string _characterInstanceId;
    private string _itemInstanceId;
    
    /// <summary>
    /// There is one flag per identifier. Both start false on a new instance, and only the property
    /// setters in this class raise them.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool characterInstanceId;
      public bool itemInstanceId;
    }
    
    public Isset __isset;

    public SetEquipmentRequest() {
    }

    public string CharacterInstanceId {
      get {
        return _characterInstanceId;
      }
      set {
        __isset.characterInstanceId = true;
        this._characterInstanceId = value;
      }
    }

    public string ItemInstanceId {
      get {
        return _itemInstanceId;
      }
      set {
        __isset.itemInstanceId = true;
        this._itemInstanceId = value;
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
            if (field.Type == TType.String) {
              CharacterInstanceId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Both fields share the string type, so the ID alone decides which property receives
            // the value. A string arriving under any other ID is skipped.
            if (field.Type == TType.String) {
              ItemInstanceId = iprot.ReadString();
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
      TStruct struc = new TStruct("SetEquipmentRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (CharacterInstanceId != null && __isset.characterInstanceId) {
        field.Name = "characterInstanceId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CharacterInstanceId);
        oprot.WriteFieldEnd();
      }
      // Each field is tested on its own, so a request can carry just one identifier. With neither
      // set, the struct holds only the stop marker.
      if (ItemInstanceId != null && __isset.itemInstanceId) {
        field.Name = "itemInstanceId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ItemInstanceId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SetEquipmentRequest(");
      __sb.Append("CharacterInstanceId: ");
      __sb.Append(CharacterInstanceId);
      __sb.Append(",ItemInstanceId: ");
      __sb.Append(ItemInstanceId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
