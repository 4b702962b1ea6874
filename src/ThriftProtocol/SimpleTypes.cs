/*
 * Holds one bool, i16, i32, i64, double or string value per field and round-trips them through a
 * Thrift protocol as fields 1 to 18. Each property setter stores its value and raises the matching
 * __isset flag. Write walks the fields in ID order and emits those whose flag is up; for the two
 * strings it also requires a non-null value. It ends with a Stop marker. Read consumes field
 * headers until that Stop, dispatches on ID and checks the wire type before assigning through the
 * setters.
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
  /// One value of each plain type. No Equals override: a set keeps equal-valued entries apart.
  /// </summary>
  [Serializable]
  public class SimpleTypes : TAbstractBase, TBase
  {
    /// <summary>
    /// The getters return these backing values, including their defaults (false, 0, 0.0, null),
    /// whether or not anything was assigned. Check __isset to tell "unset" from "set to the
    /// default".
    /// </summary>
    private bool _boolTrue;
    private bool _boolFalse;
    private short _i16Zero;
    /// <summary>
    /// Nothing here constrains the range: any short from -32768 to 32767 is stored and sent
    /// unchanged.
    /// </summary>
    private short _i16PosHuge;
    private short _i16NegHuge;
    private int _i32Zero;
    private int _i32PosHuge;
    private int _i32NegHuge;
    private long _i64Zero;
    private long _i64PosHuge;
    private long _i64NegHuge;
    private double _doubleZero;
    /// <summary>
    /// No rounding happens in this class: whatever double is assigned, such as 1.0/3, is passed as
    /// is to WriteDouble.
    /// </summary>
    private double _doublePosOneThird;
    private double _doubleNegOneThird;
    private double _doublePosHuge;
    private double _doubleNegHuge;
    /// <summary>
    /// Null and empty differ on the wire. Write omits a null string even when it is flagged, but it
    /// writes an empty one.
    /// </summary>
    private string _stringEmpty;
    private string _stringFooBar;
    
    /// <summary>
    /// Holds one flag per field. Because it is a struct, copying __isset copies the flags, and a
    /// new instance starts with every flag false.
    /// </summary>
    [Serializable]
    public struct Isset {
      /// <summary>
      /// Flag names match the field names Write puts in headers, but Read matches incoming fields
      /// by ID only.
      /// </summary>
      public bool boolTrue;
      public bool boolFalse;
      public bool i16Zero;
      public bool i16PosHuge;
      public bool i16NegHuge;
      public bool i32Zero;
      public bool i32PosHuge;
      public bool i32NegHuge;
      public bool i64Zero;
      public bool i64PosHuge;
      public bool i64NegHuge;
      public bool doubleZero;
      public bool doublePosOneThird;
      public bool doubleNegOneThird;
      public bool doublePosHuge;
      public bool doubleNegHuge;
      public bool stringEmpty;
      public bool stringFooBar;
    }
    
    /// <summary>
    /// This field is public and mutable: a caller may clear a flag directly to drop a field from
    /// the next Write without touching the stored value.
    /// </summary>
    public Isset __isset;

    public SimpleTypes() {
    }

    public bool BoolTrue {
      get {
        return _boolTrue;
      }
      // Assigning false still raises the flag, so Write sends field 1 with false. Only a property
      // that is never assigned is left out.
      set {
        __isset.boolTrue = true;
        this._boolTrue = value;
      }
    }

    public bool BoolFalse {
      get {
        return _boolFalse;
      }
      set {
        __isset.boolFalse = true;
        this._boolFalse = value;
      }
    }

    public short I16Zero {
      get {
        return _i16Zero;
      }
      set {
        __isset.i16Zero = true;
        this._i16Zero = value;
      }
    }

    public short I16PosHuge {
      get {
        return _i16PosHuge;
      }
      set {
        __isset.i16PosHuge = true;
        this._i16PosHuge = value;
      }
    }

    public short I16NegHuge {
      get {
        return _i16NegHuge;
      }
      set {
        __isset.i16NegHuge = true;
        this._i16NegHuge = value;
      }
    }

    public int I32Zero {
      get {
        return _i32Zero;
      }
      set {
        __isset.i32Zero = true;
        this._i32Zero = value;
      }
    }

    public int I32PosHuge {
      get {
        return _i32PosHuge;
      }
      set {
        __isset.i32PosHuge = true;
        this._i32PosHuge = value;
      }
    }

    public int I32NegHuge {
      get {
        return _i32NegHuge;
      }
      set {
        __isset.i32NegHuge = true;
        this._i32NegHuge = value;
      }
    }

    public long I64Zero {
      get {
        return _i64Zero;
      }
      set {
        __isset.i64Zero = true;
        this._i64Zero = value;
      }
    }

    public long I64PosHuge {
      get {
        return _i64PosHuge;
      }
      set {
        __isset.i64PosHuge = true;
        this._i64PosHuge = value;
      }
    }

    public long I64NegHuge {
      get {
        return _i64NegHuge;
      }
      set {
        __isset.i64NegHuge = true;
        this._i64NegHuge = value;
      }
    }

    public double DoubleZero {
      get {
        return _doubleZero;
      }
      set {
        __isset.doubleZero = true;
        this._doubleZero = value;
      }
    }

    public double DoublePosOneThird {
      get {
        return _doublePosOneThird;
      }
      set {
        __isset.doublePosOneThird = true;
        this._doublePosOneThird = value;
      }
    }

    public double DoubleNegOneThird {
      get {
        return _doubleNegOneThird;
      }
      set {
        __isset.doubleNegOneThird = true;
        this._doubleNegOneThird = value;
      }
    }

    public double DoublePosHuge {
      get {
        return _doublePosHuge;
      }
      set {
        __isset.doublePosHuge = true;
        this._doublePosHuge = value;
      }
    }

    public double DoubleNegHuge {
      get {
        return _doubleNegHuge;
      }
      set {
        __isset.doubleNegHuge = true;
        this._doubleNegHuge = value;
      }
    }

    /// <summary>
    /// Setting null raises the flag, but Write still skips field 17 because of its null check, so a
    /// reader sees the field as absent.
    /// </summary>
    public string StringEmpty {
      get {
        return _stringEmpty;
      }
      set {
        __isset.stringEmpty = true;
        this._stringEmpty = value;
      }
    }

    public string StringFooBar {
      get {
        return _stringFooBar;
      }
      set {
        __isset.stringFooBar = true;
        this._stringFooBar = value;
      }
    }

    /// <summary>
    /// Fills this instance in place without resetting earlier values or flags, so fields absent
    /// from the input keep what they had. A field ID seen twice ends with the later value.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // ReadFieldBegin returns the next header. A Stop type means the struct is finished,
        // matching the WriteFieldStop at the end of Write.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The type is checked before reading, so a field 1 of another wire type is skipped as
            // a whole instead of being misread as a bool and desynchronizing the stream.
            if (field.Type == TType.Bool) {
              BoolTrue = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Bool) {
              BoolFalse = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I16) {
              // Fields 3 to 5 all expect I16. A value sent as I32 under these IDs is skipped, not
              // narrowed.
              I16Zero = iprot.ReadI16();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I16) {
              I16PosHuge = iprot.ReadI16();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I16) {
              I16NegHuge = iprot.ReadI16();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              I32Zero = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              I32PosHuge = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              I32NegHuge = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I64) {
              I64Zero = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I64) {
              I64PosHuge = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I64) {
              I64NegHuge = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Double) {
              DoubleZero = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Double) {
              DoublePosOneThird = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Double) {
              DoubleNegOneThird = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.Double) {
              DoublePosHuge = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.Double) {
              DoubleNegHuge = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            // An empty string on the wire arrives as an empty string and raises the flag, just
            // like any other string value.
            if (field.Type == TType.String) {
              StringEmpty = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.String) {
              StringFooBar = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any ID outside 1 to 18 is skipped, so input from a sender with extra fields can still
          // be read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // This runs for every non-Stop field, including skipped ones, so each field's header and
        // footer calls stay paired.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits the struct header, then each flagged field in ascending ID with its name, wire type
    /// and ID, then Stop and the struct footer. The ID and type pairs must match the ones Read
    /// expects, or the reader skips the field.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SimpleTypes");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block sets Name, Type and ID before
      // WriteFieldBegin, so any new block must set all three.
      TField field = new TField();
      // Example: after only BoolFalse = false and I32Zero = 0, Write emits fields 2 and 6 and
      // nothing else.
      if (__isset.boolTrue) {
        field.Name = "boolTrue";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(BoolTrue);
        oprot.WriteFieldEnd();
      }
      if (__isset.boolFalse) {
        field.Name = "boolFalse";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(BoolFalse);
        oprot.WriteFieldEnd();
      }
      if (__isset.i16Zero) {
        field.Name = "i16Zero";
        field.Type = TType.I16;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(I16Zero);
        oprot.WriteFieldEnd();
      }
      if (__isset.i16PosHuge) {
        field.Name = "i16PosHuge";
        field.Type = TType.I16;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(I16PosHuge);
        oprot.WriteFieldEnd();
      }
      if (__isset.i16NegHuge) {
        field.Name = "i16NegHuge";
        field.Type = TType.I16;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI16(I16NegHuge);
        oprot.WriteFieldEnd();
      }
      if (__isset.i32Zero) {
        field.Name = "i32Zero";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(I32Zero);
        oprot.WriteFieldEnd();
      }
      if (__isset.i32PosHuge) {
        field.Name = "i32PosHuge";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(I32PosHuge);
        oprot.WriteFieldEnd();
      }
      if (__isset.i32NegHuge) {
        field.Name = "i32NegHuge";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(I32NegHuge);
        oprot.WriteFieldEnd();
      }
      if (__isset.i64Zero) {
        field.Name = "i64Zero";
        field.Type = TType.I64;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(I64Zero);
        oprot.WriteFieldEnd();
      }
      if (__isset.i64PosHuge) {
        field.Name = "i64PosHuge";
        field.Type = TType.I64;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(I64PosHuge);
        oprot.WriteFieldEnd();
      }
      if (__isset.i64NegHuge) {
        field.Name = "i64NegHuge";
        field.Type = TType.I64;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(I64NegHuge);
        oprot.WriteFieldEnd();
      }
      if (__isset.doubleZero) {
        field.Name = "doubleZero";
        field.Type = TType.Double;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DoubleZero);
        oprot.WriteFieldEnd();
      }
      if (__isset.doublePosOneThird) {
        field.Name = "doublePosOneThird";
        field.Type = TType.Double;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DoublePosOneThird);
        oprot.WriteFieldEnd();
      }
      if (__isset.doubleNegOneThird) {
        field.Name = "doubleNegOneThird";
        field.Type = TType.Double;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DoubleNegOneThird);
        oprot.WriteFieldEnd();
      }
      if (__isset.doublePosHuge) {
        field.Name = "doublePosHuge";
        field.Type = TType.Double;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DoublePosHuge);
        oprot.WriteFieldEnd();
      }
      if (__isset.doubleNegHuge) {
        field.Name = "doubleNegHuge";
        field.Type = TType.Double;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DoubleNegHuge);
        oprot.WriteFieldEnd();
      }
      // Strings need both checks: the flag says the value was assigned, and the null check keeps a
      // null from reaching WriteString.
      if (StringEmpty != null && __isset.stringEmpty) {
        field.Name = "stringEmpty";
        field.Type = TType.String;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StringEmpty);
        oprot.WriteFieldEnd();
      }
      if (StringFooBar != null && __isset.stringFooBar) {
        field.Name = "stringFooBar";
        field.Type = TType.String;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StringFooBar);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends the reader's loop. Without it, Read would treat whatever
      // follows as further fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field from its getter regardless of flags, so unset values show as defaults. A
    /// fresh instance prints "BoolTrue: False" and "I32Zero: 0".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SimpleTypes(");
      __sb.Append("BoolTrue: ");
      __sb.Append(BoolTrue);
      __sb.Append(",BoolFalse: ");
      __sb.Append(BoolFalse);
      __sb.Append(",I16Zero: ");
      __sb.Append(I16Zero);
      __sb.Append(",I16PosHuge: ");
      __sb.Append(I16PosHuge);
      __sb.Append(",I16NegHuge: ");
      __sb.Append(I16NegHuge);
      __sb.Append(",I32Zero: ");
      __sb.Append(I32Zero);
      __sb.Append(",I32PosHuge: ");
      __sb.Append(I32PosHuge);
      __sb.Append(",I32NegHuge: ");
      __sb.Append(I32NegHuge);
      __sb.Append(",I64Zero: ");
      __sb.Append(I64Zero);
      __sb.Append(",I64PosHuge: ");
      __sb.Append(I64PosHuge);
      __sb.Append(",I64NegHuge: ");
      __sb.Append(I64NegHuge);
      __sb.Append(",DoubleZero: ");
      // Append(double) formats with the current culture, so the decimal separator in the one-third
      // values can differ between machines.
      __sb.Append(DoubleZero);
      __sb.Append(",DoublePosOneThird: ");
      __sb.Append(DoublePosOneThird);
      __sb.Append(",DoubleNegOneThird: ");
      __sb.Append(DoubleNegOneThird);
      __sb.Append(",DoublePosHuge: ");
      __sb.Append(DoublePosHuge);
      __sb.Append(",DoubleNegHuge: ");
      __sb.Append(DoubleNegHuge);
      __sb.Append(",StringEmpty: ");
      // Appending a null string adds nothing, so a null StringEmpty and an empty StringEmpty print
      // the same way.
      __sb.Append(StringEmpty);
      __sb.Append(",StringFooBar: ");
      __sb.Append(StringFooBar);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
