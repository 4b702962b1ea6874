/*
 * Carries a character identifier string and a target level integer through a Thrift protocol as
 * field 1 (string) and field 2 (i32). The properties record assignment in __isset, and Write emits
 * only the flagged fields. Read decodes matching fields back through the properties, skipping
 * anything with an unknown ID or an unexpected type.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Debug
{
  [Serializable]
  public class SetCharacterLevelRequest : TAbstractBase, TBase
  {
    private string _characterId;
    private int _targetLevel;
    
    [Serializable]
    public struct Isset {
      public bool characterId;
      public bool targetLevel;
    }
    
    public Isset __isset;

    public SetCharacterLevelRequest() {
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

    public int TargetLevel {
      get {
        return _targetLevel;
      }
      set {
        __isset.targetLevel = true;
        this._targetLevel = value;
      }
    }

    /// <summary>
    /// Read does not clear existing values first, so a field missing from the stream keeps what the
    /// object held before, along with its flag.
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
            if (field.Type == TType.String) {
              CharacterId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              TargetLevel = iprot.ReadI32();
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
      TStruct struc = new TStruct("SetCharacterLevelRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // CharacterId needs both its flag and a non-null value to be written, whereas TargetLevel
      // needs only the flag. For example, TargetLevel = 0 writes field 2 with value 0.
      if (CharacterId != null && __isset.characterId) {
        field.Name = "characterId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CharacterId);
        oprot.WriteFieldEnd();
      }
      if (__isset.targetLevel) {
        field.Name = "targetLevel";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TargetLevel);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SetCharacterLevelRequest(");
      __sb.Append("CharacterId: ");
      // StringBuilder.Append ignores a null string, so a null CharacterId shows as an empty value,
      // and an unassigned TargetLevel shows as 0.
      __sb.Append(CharacterId);
      __sb.Append(",TargetLevel: ");
      __sb.Append(TargetLevel);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
