/*
 * Carries a character identifier and an evolution count through a Thrift protocol as field 1
 * (string) and field 2 (i32). Setting either property raises its flag in __isset, and Write uses
 * the flags to emit only assigned fields. Read assigns decoded values through the properties, so
 * after Read the flags reflect which fields were received.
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
  public class EvolveCharacterRequest : TAbstractBase, TBase
  {
    private string _characterId;
    private int _evolutionCount;
    
    /// <summary>
    /// The flags tell an assigned 0 or null apart from a field that was never set, which the plain
    /// int and string values alone cannot do.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool characterId;
      public bool evolutionCount;
    }
    
    public Isset __isset;

    public EvolveCharacterRequest() {
    }

    public string CharacterId {
      get {
        return _characterId;
      }
      set {
        __isset.characterId = true;
        this._characterId = value;
      }
    }

    public int EvolutionCount {
      get {
        return _evolutionCount;
      }
      set {
        __isset.evolutionCount = true;
        this._evolutionCount = value;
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
              CharacterId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // A field 2 whose wire type is not i32 is skipped, so EvolutionCount keeps its prior
            // value and its flag stays unchanged.
            if (field.Type == TType.I32) {
              EvolutionCount = iprot.ReadI32();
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
      TStruct struc = new TStruct("EvolveCharacterRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null CharacterId is left out even when flagged. EvolutionCount is written whenever its
      // flag is set, including a value of 0 or a negative count.
      if (CharacterId != null && __isset.characterId) {
        field.Name = "characterId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CharacterId);
        oprot.WriteFieldEnd();
      }
      if (__isset.evolutionCount) {
        field.Name = "evolutionCount";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvolutionCount);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EvolveCharacterRequest(");
      __sb.Append("CharacterId: ");
      __sb.Append(CharacterId);
      __sb.Append(",EvolutionCount: ");
      __sb.Append(EvolutionCount);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
