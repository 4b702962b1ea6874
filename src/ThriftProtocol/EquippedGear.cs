/*
 * Serializes the three equipped gear slots (armor, melee, ranged) as optional string fields 1 to 3
 * of a Thrift struct. Each setter marks its slot in __isset, and Write emits a slot only when it
 * is both marked and non-null. Read assigns through the setters, so slots received come back
 * marked. Slots absent from the input keep their earlier value and flag, so a reused instance
 * retains slots from its previous contents.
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
  /// Instance ids of the gear a character wears; SharedConstants.DefaultGearId marks default gear.
  /// </summary>
  [Serializable]
  public class EquippedGear : TAbstractBase, TBase
  {
    private string _equippedArmor;
    private string _equippedMeleeWeapon;
    private string _equippedRangedWeapon;
    
    /// <summary>
    /// Tracks which slots were assigned; a slot set to null is still flagged, but Write's null
    /// check keeps it off the wire.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool equippedArmor;
      public bool equippedMeleeWeapon;
      public bool equippedRangedWeapon;
    }
    
    public Isset __isset;

    public EquippedGear() {
    }

    public string EquippedArmor {
      get {
        return _equippedArmor;
      }
      set {
        __isset.equippedArmor = true;
        this._equippedArmor = value;
      }
    }

    public string EquippedMeleeWeapon {
      get {
        return _equippedMeleeWeapon;
      }
      set {
        __isset.equippedMeleeWeapon = true;
        this._equippedMeleeWeapon = value;
      }
    }

    public string EquippedRangedWeapon {
      get {
        return _equippedRangedWeapon;
      }
      set {
        __isset.equippedRangedWeapon = true;
        this._equippedRangedWeapon = value;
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
        // Each case checks the wire type before reading; a slot sent with another type is skipped,
        // consuming its bytes so the next field header lines up.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              EquippedArmor = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              EquippedMeleeWeapon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              EquippedRangedWeapon = iprot.ReadString();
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
      TStruct struc = new TStruct("EquippedGear");
      oprot.WriteStructBegin(struc);
      // One TField is reused for all three slots; each block sets Name, Type and ID before
      // WriteFieldBegin, so nothing carries over from the previous slot.
      TField field = new TField();
      if (EquippedArmor != null && __isset.equippedArmor) {
        field.Name = "equippedArmor";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EquippedArmor);
        oprot.WriteFieldEnd();
      }
      if (EquippedMeleeWeapon != null && __isset.equippedMeleeWeapon) {
        field.Name = "equippedMeleeWeapon";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EquippedMeleeWeapon);
        oprot.WriteFieldEnd();
      }
      if (EquippedRangedWeapon != null && __isset.equippedRangedWeapon) {
        field.Name = "equippedRangedWeapon";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EquippedRangedWeapon);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends a reader's field loop; Read here likewise stops only on it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// A null slot contributes nothing after its label, since StringBuilder.Append ignores a null
    /// string, so "EquippedArmor: ," means no armor id.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EquippedGear(");
      __sb.Append("EquippedArmor: ");
      __sb.Append(EquippedArmor);
      __sb.Append(",EquippedMeleeWeapon: ");
      __sb.Append(EquippedMeleeWeapon);
      __sb.Append(",EquippedRangedWeapon: ");
      __sb.Append(EquippedRangedWeapon);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
