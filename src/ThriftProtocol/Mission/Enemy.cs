/*
 * Carries five optional integer fields and converts them to and from a Thrift protocol stream.
 * Every property setter both stores the value and raises the matching flag in __isset. Read
 * assigns through those setters, and Write emits a field only when its flag is raised, so fields
 * never assigned are left off the wire entirely. Nothing is required, so an empty struct reads and
 * writes without error, and callers see 0 for any absent field.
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
  public class Enemy : TAbstractBase, TBase
  {
    private int _enemyId;
    private int _timeDelay;
    private int _redSparks;
    private int _greenSparks;
    private int _blueSparks;
    
    /// <summary>
    /// Holds one flag per field, each raised by its setter. The struct is public, so a caller can
    /// lower a flag to drop a field from the next Write without touching its value.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool enemyId;
      public bool timeDelay;
      public bool redSparks;
      public bool greenSparks;
      public bool blueSparks;
    }
    
    public Isset __isset;

    public Enemy() {
    }

    public int EnemyId {
      get {
        return _enemyId;
      }
      set {
        __isset.enemyId = true;
        this._enemyId = value;
      }
    }

    public int TimeDelay {
      get {
        return _timeDelay;
      }
      set {
        __isset.timeDelay = true;
        this._timeDelay = value;
      }
    }

    public int RedSparks {
      get {
        return _redSparks;
      }
      set {
        __isset.redSparks = true;
        this._redSparks = value;
      }
    }

    public int GreenSparks {
      get {
        return _greenSparks;
      }
      set {
        __isset.greenSparks = true;
        this._greenSparks = value;
      }
    }

    public int BlueSparks {
      get {
        return _blueSparks;
      }
      set {
        __isset.blueSparks = true;
        this._blueSparks = value;
      }
    }

    /// <summary>
    /// Read does not reset fields or flags first. Reusing an Enemy for a second read keeps any
    /// value, and its flag, that the new stream does not carry.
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
            // The ID selects the target and the wire type must match. A mismatched type is
            // skipped, leaving the field and its flag as they were.
            if (field.Type == TType.I32) {
              EnemyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              TimeDelay = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              RedSparks = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              GreenSparks = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              BlueSparks = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are consumed by TProtocolUtil.Skip so the stream stays aligned on the next
          // field header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Enemy");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Example: after EnemyId = 4 and BlueSparks = 0, only fields 1 and 5 are written. The zero
      // is sent because presence comes from the flag.
      if (__isset.enemyId) {
        field.Name = "enemyId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnemyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeDelay) {
        field.Name = "timeDelay";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TimeDelay);
        oprot.WriteFieldEnd();
      }
      if (__isset.redSparks) {
        field.Name = "redSparks";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RedSparks);
        oprot.WriteFieldEnd();
      }
      if (__isset.greenSparks) {
        field.Name = "greenSparks";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GreenSparks);
        oprot.WriteFieldEnd();
      }
      if (__isset.blueSparks) {
        field.Name = "blueSparks";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BlueSparks);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whether set or not, so an unset field and an explicit 0 look the same
    /// here.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Enemy(");
      __sb.Append("EnemyId: ");
      __sb.Append(EnemyId);
      __sb.Append(",TimeDelay: ");
      __sb.Append(TimeDelay);
      __sb.Append(",RedSparks: ");
      __sb.Append(RedSparks);
      __sb.Append(",GreenSparks: ");
      __sb.Append(GreenSparks);
      __sb.Append(",BlueSparks: ");
      __sb.Append(BlueSparks);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
