/*
 * Holds one row of a character's level-evolution table as eight 32-bit integers: an evolution
 * count, a required level and three item id/cost pairs. It moves that row to and from a Thrift
 * protocol. Each property setter also raises the matching flag in __isset. Read assigns through
 * those setters, and Write sends only the flagged fields, so a value that was never assigned or
 * read stays off the wire. DataModel.Read builds these rows into lists stored under int keys in
 * its CharacterLevelEvolution table.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class CharacterLevelEvolution : TAbstractBase, TBase
  {
    /// <summary>
    /// Starts at 0, and Read assigns it only when field 1 arrives as I32. A 0 here therefore does
    /// not show whether the field was absent or was sent as 0; __isset.evolutionCount does.
    /// </summary>
    private int _evolutionCount;
    public int EvolutionCount
    {
      get
      {
        return _evolutionCount;
      }
      set
      {
        // The flag is raised on every assignment, even of 0, so Write will send the field. Nothing
        // in this class lowers the flag again.
        __isset.evolutionCount = true;
        this._evolutionCount = value;
      }
    }

    private int _requiredLevel;
    public int RequiredLevel
    {
      get
      {
        return _requiredLevel;
      }
      set
      {
        __isset.requiredLevel = true;
        this._requiredLevel = value;
      }
    }

    /// <summary>
    /// The three item slots each pair an id with a cost, on field ids 3/4, 5/6 and 7/8. Each half
    /// has its own flag, so a slot can be sent with only its id or only its cost.
    /// </summary>
    private int _evolutionItem1Id;
    public int EvolutionItem1Id
    {
      get
      {
        return _evolutionItem1Id;
      }
      set
      {
        __isset.evolutionItem1Id = true;
        this._evolutionItem1Id = value;
      }
    }

    private int _evolutionItem1Cost;
    public int EvolutionItem1Cost
    {
      get
      {
        return _evolutionItem1Cost;
      }
      set
      {
        __isset.evolutionItem1Cost = true;
        this._evolutionItem1Cost = value;
      }
    }

    private int _evolutionItem2Id;
    public int EvolutionItem2Id
    {
      get
      {
        return _evolutionItem2Id;
      }
      set
      {
        __isset.evolutionItem2Id = true;
        this._evolutionItem2Id = value;
      }
    }

    private int _evolutionItem2Cost;
    public int EvolutionItem2Cost
    {
      get
      {
        return _evolutionItem2Cost;
      }
      set
      {
        __isset.evolutionItem2Cost = true;
        this._evolutionItem2Cost = value;
      }
    }

    private int _evolutionItem3Id;
    public int EvolutionItem3Id
    {
      get
      {
        return _evolutionItem3Id;
      }
      set
      {
        __isset.evolutionItem3Id = true;
        this._evolutionItem3Id = value;
      }
    }

    private int _evolutionItem3Cost;
    public int EvolutionItem3Cost
    {
      get
      {
        return _evolutionItem3Cost;
      }
      set
      {
        __isset.evolutionItem3Cost = true;
        this._evolutionItem3Cost = value;
      }
    }


    /// <summary>
    /// Public, so callers can read or clear flags directly. Clearing a flag keeps Write from
    /// sending that field but leaves the stored value in place. All flags start false.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool evolutionCount;
      public bool requiredLevel;
      public bool evolutionItem1Id;
      public bool evolutionItem1Cost;
      public bool evolutionItem2Id;
      public bool evolutionItem2Cost;
      public bool evolutionItem3Id;
      public bool evolutionItem3Cost;
    }

    /// <summary>
    /// Leaves every property at 0 and every flag false, so Write on a fresh instance sends only the
    /// stop marker.
    /// </summary>
    public CharacterLevelEvolution() {
    }

    /// <summary>
    /// Reads field headers until Stop and dispatches on the field id, so wire order does not matter
    /// and a repeated field keeps its last value. Fields that are not sent keep whatever this
    /// instance already held, because nothing is reset first.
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
            // A known id with an unexpected wire type is skipped rather than read, which leaves
            // both the property and its flag unchanged.
            if (field.Type == TType.I32) {
              EvolutionCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              RequiredLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              EvolutionItem1Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              EvolutionItem1Cost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              EvolutionItem2Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              EvolutionItem2Cost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              EvolutionItem3Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              EvolutionItem3Cost = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Ids this class does not know are consumed with Skip, so the next header is read from
          // the right position.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes ids 1 to 8 in order, each guarded only by its flag because int values are never null.
    /// One TField is reused, with Name, Type and ID set again for every field.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("CharacterLevelEvolution");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.evolutionCount) {
        field.Name = "evolutionCount";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvolutionCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.requiredLevel) {
        field.Name = "requiredLevel";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RequiredLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.evolutionItem1Id) {
        field.Name = "evolutionItem1Id";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvolutionItem1Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.evolutionItem1Cost) {
        field.Name = "evolutionItem1Cost";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvolutionItem1Cost);
        oprot.WriteFieldEnd();
      }
      if (__isset.evolutionItem2Id) {
        field.Name = "evolutionItem2Id";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvolutionItem2Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.evolutionItem2Cost) {
        field.Name = "evolutionItem2Cost";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvolutionItem2Cost);
        oprot.WriteFieldEnd();
      }
      if (__isset.evolutionItem3Id) {
        field.Name = "evolutionItem3Id";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvolutionItem3Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.evolutionItem3Cost) {
        field.Name = "evolutionItem3Cost";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvolutionItem3Cost);
        oprot.WriteFieldEnd();
      }
      // Read's loop waits for this marker; without it, a reader would run on into whatever bytes
      // come next.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every property whatever its flag, so an unset field shows as 0, e.g.
    /// "CharacterLevelEvolution(EvolutionCount: 0,RequiredLevel: 5,...)".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CharacterLevelEvolution(");
      __sb.Append("EvolutionCount: ");
      __sb.Append(EvolutionCount);
      __sb.Append(",RequiredLevel: ");
      __sb.Append(RequiredLevel);
      __sb.Append(",EvolutionItem1Id: ");
      __sb.Append(EvolutionItem1Id);
      __sb.Append(",EvolutionItem1Cost: ");
      __sb.Append(EvolutionItem1Cost);
      __sb.Append(",EvolutionItem2Id: ");
      __sb.Append(EvolutionItem2Id);
      __sb.Append(",EvolutionItem2Cost: ");
      __sb.Append(EvolutionItem2Cost);
      __sb.Append(",EvolutionItem3Id: ");
      __sb.Append(EvolutionItem3Id);
      __sb.Append(",EvolutionItem3Cost: ");
      __sb.Append(EvolutionItem3Cost);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
