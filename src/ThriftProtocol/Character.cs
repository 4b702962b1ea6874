/*
 * Carries a character's nine stats, an instance ID string and eight 32-bit integers, to and from a
 * Thrift struct with IDs 1 to 9. Each setter records presence in __isset. Read assigns through the
 * setters as fields arrive, and Write uses the flags to decide which fields to emit, so a partly
 * filled Character travels as a partial struct. Nothing is required: Read accepts any subset of
 * fields, including none, and leaves missing properties untouched. ToString prints every property
 * regardless of its flag.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol
{
  /// <summary>
  /// A character the player owns (Inventory.CharacterMap, keyed by InstanceId).
  /// </summary>
  [Serializable]
  public class Character : TAbstractBase, TBase
  {
    private string _instanceId;
    private int _definitionId;
    private int _level;
    private int _xp;
    private int _maxLevel;
    private int _evoCount;
    private int _hp;
    private int _dpMelee;
    private int _dpRanged;
    
    /// <summary>
    /// One flag per property; the flag, not the value, tells an explicit zero apart from a field
    /// that was never set.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool instanceId;
      public bool definitionId;
      public bool level;
      public bool xp;
      public bool maxLevel;
      public bool evoCount;
      public bool hp;
      public bool dpMelee;
      public bool dpRanged;
    }
    
    /// <summary>
    /// Public, so callers can clear a flag directly to drop a field from the next Write without
    /// touching its value.
    /// </summary>
    public Isset __isset;

    public Character() {
    }

    public string InstanceId {
      get {
        return _instanceId;
      }
      set {
        __isset.instanceId = true;
        this._instanceId = value;
      }
    }

    public int DefinitionId {
      get {
        return _definitionId;
      }
      set {
        __isset.definitionId = true;
        this._definitionId = value;
      }
    }

    public int Level {
      get {
        return _level;
      }
      set {
        __isset.level = true;
        this._level = value;
      }
    }

    public int Xp {
      get {
        return _xp;
      }
      set {
        __isset.xp = true;
        this._xp = value;
      }
    }

    public int MaxLevel {
      get {
        return _maxLevel;
      }
      set {
        __isset.maxLevel = true;
        this._maxLevel = value;
      }
    }

    public int EvoCount {
      get {
        return _evoCount;
      }
      set {
        __isset.evoCount = true;
        this._evoCount = value;
      }
    }

    public int Hp {
      get {
        return _hp;
      }
      set {
        __isset.hp = true;
        this._hp = value;
      }
    }

    public int DpMelee {
      get {
        return _dpMelee;
      }
      set {
        __isset.dpMelee = true;
        this._dpMelee = value;
      }
    }

    public int DpRanged {
      get {
        return _dpRanged;
      }
      set {
        __isset.dpRanged = true;
        this._dpRanged = value;
      }
    }

    /// <summary>
    /// Loops until the stop marker. Each recognised ID is accepted only with its expected wire
    /// type, String for ID 1 and I32 for IDs 2 to 9; any other type is skipped and that field's
    /// flag stays as it was.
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
              InstanceId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              DefinitionId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Xp = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              MaxLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              EvoCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              Hp = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              DpMelee = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              DpRanged = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so extra fields from a sender do not break decoding.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Pairs every ReadFieldBegin with a ReadFieldEnd, whether the field was read or skipped.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Fields go out in ID order, each guarded by its flag. Example: after new Character { Level =
    /// 0, Hp = 50 }, only field 3 with 0 and field 7 with 50 are written, then the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Character");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The string field also needs a non-null value; an explicitly assigned null is left out
      // rather than written.
      if (InstanceId != null && __isset.instanceId) {
        field.Name = "instanceId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(InstanceId);
        oprot.WriteFieldEnd();
      }
      // Integer fields are gated by the flag alone, so no value is range-checked and a set zero or
      // negative value is still sent.
      if (__isset.definitionId) {
        field.Name = "definitionId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DefinitionId);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.xp) {
        field.Name = "xp";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Xp);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxLevel) {
        field.Name = "maxLevel";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.evoCount) {
        field.Name = "evoCount";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvoCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.hp) {
        field.Name = "hp";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Hp);
        oprot.WriteFieldEnd();
      }
      if (__isset.dpMelee) {
        field.Name = "dpMelee";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DpMelee);
        oprot.WriteFieldEnd();
      }
      if (__isset.dpRanged) {
        field.Name = "dpRanged";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DpRanged);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the reader's loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Unset integers show as 0 and an unset InstanceId as empty text, so this output cannot tell
    /// unset fields from zero.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Character(");
      __sb.Append("InstanceId: ");
      __sb.Append(InstanceId);
      __sb.Append(",DefinitionId: ");
      __sb.Append(DefinitionId);
      __sb.Append(",Level: ");
      __sb.Append(Level);
      __sb.Append(",Xp: ");
      __sb.Append(Xp);
      __sb.Append(",MaxLevel: ");
      __sb.Append(MaxLevel);
      __sb.Append(",EvoCount: ");
      __sb.Append(EvoCount);
      __sb.Append(",Hp: ");
      __sb.Append(Hp);
      __sb.Append(",DpMelee: ");
      __sb.Append(DpMelee);
      __sb.Append(",DpRanged: ");
      __sb.Append(DpRanged);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
