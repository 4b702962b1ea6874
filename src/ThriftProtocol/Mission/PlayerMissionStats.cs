/*
 * Holds one player's statistics for a mission and converts them to and from a Thrift protocol
 * stream. Five values (died flag, melee kills, sparks collected, objective flag, time lived) are
 * plain properties that Write always emits and Read requires. The other seven are optional, and
 * each has a backing field whose setter raises a matching flag in __isset. Write checks those
 * flags, so only optional values that were assigned go into the stream. Read assigns through the
 * same setters, so decoded optional values are flagged and are written again on a later Write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Mission
{
  [Serializable]
  public class PlayerMissionStats : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields for the optional values start at 0 or null until a setter or Read assigns
    /// them; only the matching __isset flag separates an assigned zero from an unassigned one.
    /// </summary>
    private int _meleeAttacks;
    private int _rangedAttacks;
    private int _totalKills;
    private List<int> _enemiesKilled;
    private int _redSparks;
    private int _greenSparks;
    private int _blueSparks;
    
    [Serializable]
    public struct Isset {
      public bool meleeAttacks;
      public bool rangedAttacks;
      public bool totalKills;
      public bool enemiesKilled;
      public bool redSparks;
      public bool greenSparks;
      public bool blueSparks;
    }
    
    /// <summary>
    /// There is one flag per optional field, and all are false on a new instance. Setters turn them
    /// on and nothing here turns them off, so Write keeps emitting a field once it has been
    /// assigned, even if it is later set back to 0.
    /// </summary>
    public Isset __isset;

    public PlayerMissionStats() {
    }

    /// <summary>
    /// Fills the five required values through auto-properties that carry no flags, so an object
    /// made here writes exactly those five fields plus any optional values assigned afterwards.
    /// </summary>
    public PlayerMissionStats(bool playerDied, int meleeKills, int sparksCollected, bool objectiveComplete, double timeLived) : this() {
      this.PlayerDied = playerDied;
      this.MeleeKills = meleeKills;
      this.SparksCollected = sparksCollected;
      this.ObjectiveComplete = objectiveComplete;
      this.TimeLived = timeLived;
    }

    public bool PlayerDied { get; set; }

    /// <summary>
    /// Each optional property follows this pattern: the getter returns the backing field, and the
    /// setter stores the value and sets its __isset flag, which is what makes Write include it.
    /// </summary>
    public int MeleeAttacks {
      get {
        return _meleeAttacks;
      }
      set {
        __isset.meleeAttacks = true;
        this._meleeAttacks = value;
      }
    }

    public int RangedAttacks {
      get {
        return _rangedAttacks;
      }
      set {
        __isset.rangedAttacks = true;
        this._rangedAttacks = value;
      }
    }

    public int TotalKills {
      get {
        return _totalKills;
      }
      set {
        __isset.totalKills = true;
        this._totalKills = value;
      }
    }

    public int MeleeKills { get; set; }

    public int SparksCollected { get; set; }

    public bool ObjectiveComplete { get; set; }

    public double TimeLived { get; set; }

    /// <summary>
    /// Assigning null still sets the enemiesKilled flag, but Write also tests for null, so a null
    /// list is left out rather than written.
    /// </summary>
    public List<int> EnemiesKilled {
      get {
        return _enemiesKilled;
      }
      set {
        __isset.enemiesKilled = true;
        this._enemiesKilled = value;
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
    /// Reads one struct from iprot, filling properties field by field until the Stop marker. Local
    /// flags track the five required fields because their properties have no __isset entries; if
    /// any of them is still false at the end, TProtocolException with INVALID_DATA is thrown. Read
    /// does not clear __isset or earlier values first, so a reused instance keeps values for fields
    /// absent from the stream.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      bool isset_playerDied = false;
      bool isset_meleeKills = false;
      bool isset_sparksCollected = false;
      bool isset_objectiveComplete = false;
      bool isset_timeLived = false;
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Fields are matched by ID, not position, so they can arrive in any order; a repeated ID
        // overwrites the earlier value.
        switch (field.ID)
        {
          case 1:
            // A known ID with a different wire type is skipped, not converted; for a required
            // field this leaves its local flag false and ends in the exception below.
            if (field.Type == TType.Bool) {
              PlayerDied = iprot.ReadBool();
              isset_playerDied = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              MeleeAttacks = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              RangedAttacks = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              TotalKills = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              MeleeKills = iprot.ReadI32();
              isset_meleeKills = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              SparksCollected = iprot.ReadI32();
              isset_sparksCollected = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool) {
              ObjectiveComplete = iprot.ReadBool();
              isset_objectiveComplete = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Double) {
              TimeLived = iprot.ReadDouble();
              isset_timeLived = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any previous one, and Read takes exactly as many I32
                // values as the list header announces. A header count of 3 means three ReadI32 and
                // three Add calls. A count of 0 leaves an empty, non-null list that is still
                // flagged as set.
                EnemiesKilled = new List<int>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2 = 0;
                  _elem2 = iprot.ReadI32();
                  EnemiesKilled.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              RedSparks = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              GreenSparks = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              BlueSparks = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any other ID is skipped whole, so extra fields in the stream do not stop decoding.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // These checks run only after the whole struct, Stop marker included, has been consumed, so
      // the stream is already past this struct when the exception is thrown.
      if (!isset_playerDied)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_meleeKills)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_sparksCollected)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_objectiveComplete)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_timeLived)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Writes fields in ascending ID order, 1 through 12: required fields unconditionally, optional
    /// ones only when their __isset flag is set. For example, an instance with only TotalKills and
    /// RedSparks assigned besides the constructor values emits IDs 1, 2, 3, 4, 5, 6 and 8.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerMissionStats");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field, and Name, Type and ID are all reassigned before each
      // WriteFieldBegin, so any field added here must set all three.
      TField field = new TField();
      field.Name = "playerDied";
      field.Type = TType.Bool;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(PlayerDied);
      oprot.WriteFieldEnd();
      if (__isset.totalKills) {
        field.Name = "totalKills";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TotalKills);
        oprot.WriteFieldEnd();
      }
      field.Name = "meleeKills";
      field.Type = TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(MeleeKills);
      oprot.WriteFieldEnd();
      field.Name = "sparksCollected";
      field.Type = TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(SparksCollected);
      oprot.WriteFieldEnd();
      field.Name = "objectiveComplete";
      field.Type = TType.Bool;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(ObjectiveComplete);
      oprot.WriteFieldEnd();
      field.Name = "timeLived";
      field.Type = TType.Double;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(TimeLived);
      oprot.WriteFieldEnd();
      // The list is written as an I32 list header carrying the current Count, followed by each
      // element in enumeration order, which is the shape the ID 7 branch of Read expects.
      if (EnemiesKilled != null && __isset.enemiesKilled) {
        field.Name = "enemiesKilled";
        field.Type = TType.List;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, EnemiesKilled.Count));
          foreach (int _iter3 in EnemiesKilled)          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.redSparks) {
        field.Name = "redSparks";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RedSparks);
        oprot.WriteFieldEnd();
      }
      if (__isset.greenSparks) {
        field.Name = "greenSparks";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GreenSparks);
        oprot.WriteFieldEnd();
      }
      if (__isset.blueSparks) {
        field.Name = "blueSparks";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BlueSparks);
        oprot.WriteFieldEnd();
      }
      if (__isset.meleeAttacks) {
        field.Name = "meleeAttacks";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MeleeAttacks);
        oprot.WriteFieldEnd();
      }
      if (__isset.rangedAttacks) {
        field.Name = "rangedAttacks";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RangedAttacks);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends Read's field loop; without it a reader would go on consuming
      // the following bytes as fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every value regardless of __isset, so unassigned optional values show as 0 and cannot
    /// be told apart from assigned zeros.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PlayerMissionStats(");
      __sb.Append("PlayerDied: ");
      __sb.Append(PlayerDied);
      __sb.Append(",MeleeAttacks: ");
      __sb.Append(MeleeAttacks);
      __sb.Append(",RangedAttacks: ");
      __sb.Append(RangedAttacks);
      __sb.Append(",TotalKills: ");
      __sb.Append(TotalKills);
      __sb.Append(",MeleeKills: ");
      __sb.Append(MeleeKills);
      __sb.Append(",SparksCollected: ");
      __sb.Append(SparksCollected);
      __sb.Append(",ObjectiveComplete: ");
      __sb.Append(ObjectiveComplete);
      __sb.Append(",TimeLived: ");
      __sb.Append(TimeLived);
      __sb.Append(",EnemiesKilled: ");
      // StringBuilder.Append(object) uses the list's own ToString, which shows the type name
      // rather than the elements; a null list adds nothing after the label.
      __sb.Append(EnemiesKilled);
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
