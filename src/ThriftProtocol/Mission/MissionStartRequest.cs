/*
 * Sends a mission ID and a character ID as two optional fields over a Thrift protocol. The setters
 * raise matching __isset flags, and Read fills the properties through them by field ID. Write
 * emits each field only when flagged, and the string only when it is also non-null. Neither field
 * is enforced, so a stream with neither field reads into an object with MissionId 0 and a null
 * CharacterId.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Mission
{
  [Serializable]
  public class MissionStartRequest : TAbstractBase, TBase
  {
    private int _missionId;
    private string _characterId;
    
    [Serializable]
    public struct Isset {
      public bool missionId;
      public bool characterId;
    }
    
    public Isset __isset;

    public MissionStartRequest() {
    }

    public int MissionId {
      get {
        return _missionId;
      }
      set {
        __isset.missionId = true;
        this._missionId = value;
      }
    }

    /// <summary>
    /// Assigning null still raises the flag; the null check in Write then keeps field 2 off the
    /// wire.
    /// </summary>
    public string CharacterId {
      get {
        return _characterId;
      }
      set {
        __isset.characterId = true;
        this._characterId = value;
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
            if (field.Type == TType.I32) {
              MissionId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Field 2 must arrive as a string. Any other wire type is skipped, and CharacterId
            // keeps its prior value.
            if (field.Type == TType.String) {
              CharacterId = iprot.ReadString();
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
      TStruct struc = new TStruct("MissionStartRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Example: setting only MissionId = 12 writes field 1, then the stop marker. CharacterId is
      // omitted rather than sent empty.
      if (__isset.missionId) {
        field.Name = "missionId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MissionId);
        oprot.WriteFieldEnd();
      }
      if (CharacterId != null && __isset.characterId) {
        field.Name = "characterId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CharacterId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MissionStartRequest(");
      __sb.Append("MissionId: ");
      __sb.Append(MissionId);
      __sb.Append(",CharacterId: ");
      // A null CharacterId appends nothing, leaving "CharacterId: )" at the end.
      __sb.Append(CharacterId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
