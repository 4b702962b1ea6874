/*
 * Holds one GearMod record of three strings, a double and an int, and converts it to and from a
 * Thrift protocol stream. Each property setter raises a matching flag in __isset. Read fills the
 * object through those setters, so afterwards the flags mark which fields arrived. Write checks
 * the same flags to decide which fields to emit. A field therefore round-trips only if code or
 * Read assigned it before Write is called.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class GearMod : TAbstractBase, TBase
  {
    private string _name;
    public string Name
    {
      get
      {
        return _name;
      }
      // Any assignment marks the field as set, null included; Write still skips a null string, so
      // after Name = null nothing is sent for field 1.
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    private string _type;
    public string Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }

    private string _unit;
    public string Unit
    {
      get
      {
        return _unit;
      }
      set
      {
        __isset.unit = true;
        this._unit = value;
      }
    }

    private double _amount;
    public double Amount
    {
      get
      {
        return _amount;
      }
      // A double cannot be null, so once set, even to 0.0, Amount is emitted; an untouched Amount
      // reads as 0.0 but is not sent.
      set
      {
        __isset.amount = true;
        this._amount = value;
      }
    }

    private int _eventId;
    public int EventId
    {
      get
      {
        return _eventId;
      }
      set
      {
        __isset.eventId = true;
        this._eventId = value;
      }
    }


    /// <summary>
    /// The flags are public and mutable. Clearing one leaves the stored value in place but drops
    /// the field from Write, and setting one without assigning sends the value type's default.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool name;
      public bool type;
      public bool unit;
      public bool amount;
      public bool eventId;
    }

    public GearMod() {
    }

    /// <summary>
    /// Consumes one struct from iprot, field by field, until the Stop marker. Fields absent from
    /// the stream keep whatever this instance already held, flags included, so reading into a
    /// reused object can mix old and new data.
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
        // Dispatch uses the numeric field ID, not the name. A known ID with an unexpected wire
        // type, or any unknown ID, is passed to TProtocolUtil.Skip, which consumes that value so
        // the next field still lines up.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Type = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Unit = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Double) {
              Amount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              EventId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, skipped ones too, so each ReadFieldBegin has its matching end
        // call.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("GearMod");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; each block resets Name, Type and ID before
      // WriteFieldBegin, so no values carry over.
      TField field = new TField();
      // Example: after Name = "a" and Amount = 0, Write emits field 1 as a string and field 4 as
      // the double 0.0, then the stop marker; fields 2, 3 and 5 are left out.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Type != null && __isset.type) {
        field.Name = "type";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Type);
        oprot.WriteFieldEnd();
      }
      if (Unit != null && __isset.unit) {
        field.Name = "unit";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Unit);
        oprot.WriteFieldEnd();
      }
      if (__isset.amount) {
        field.Name = "amount";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Amount);
        oprot.WriteFieldEnd();
      }
      if (__isset.eventId) {
        field.Name = "eventId";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EventId);
        oprot.WriteFieldEnd();
      }
      // This stop marker is what ends Read's loop on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whether or not its flag is set, so unset strings add nothing and unset
    /// numbers show 0. Amount is formatted with the current culture.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GearMod(");
      __sb.Append("Name: ");
      __sb.Append(Name);
      __sb.Append(",Type: ");
      __sb.Append(Type);
      __sb.Append(",Unit: ");
      __sb.Append(Unit);
      __sb.Append(",Amount: ");
      __sb.Append(Amount);
      __sb.Append(",EventId: ");
      __sb.Append(EventId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
