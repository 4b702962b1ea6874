/*
 * Holds one objective record, an ObjectiveType enum plus four integers and a description, and
 * moves it through a TProtocol as struct "Objective". Each setter flags its field in __isset.
 * Write sends only flagged fields in ID order 1 to 6, and Description must also be non-null. Read
 * decodes through the same setters, skipping fields whose ID is unknown or whose wire type does
 * not match. The enum is carried as a plain I32 in both directions.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class Objective : TAbstractBase, TBase
  {
    /// <summary>
    /// Stored as the ObjectiveType enum but carried on the wire as I32 field 1.
    /// </summary>
    private ThriftProtocol.ObjectiveType _type;
    public ThriftProtocol.ObjectiveType Type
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

    private int _count;
    /// <summary>
    /// Field 2, type I32; zero and negative values are stored and sent as given.
    /// </summary>
    public int Count
    {
      get
      {
        return _count;
      }
      set
      {
        __isset.count = true;
        this._count = value;
      }
    }

    private int _useCharacter;
    public int UseCharacter
    {
      get
      {
        return _useCharacter;
      }
      set
      {
        __isset.useCharacter = true;
        this._useCharacter = value;
      }
    }

    /// <summary>
    /// Field 4, type String. Assigning null flags it, but Write drops it, so the peer sees it as
    /// absent.
    /// </summary>
    private string _description;
    public string Description
    {
      get
      {
        return _description;
      }
      set
      {
        __isset.description = true;
        this._description = value;
      }
    }

    /// <summary>
    /// FirstTimeRewardId (field 5) and FirstTimeRewardCount (field 6) have separate flags; setting
    /// one does not cause the other to be written.
    /// </summary>
    private int _firstTimeRewardId;
    public int FirstTimeRewardId
    {
      get
      {
        return _firstTimeRewardId;
      }
      set
      {
        __isset.firstTimeRewardId = true;
        this._firstTimeRewardId = value;
      }
    }

    private int _firstTimeRewardCount;
    public int FirstTimeRewardCount
    {
      get
      {
        return _firstTimeRewardCount;
      }
      set
      {
        __isset.firstTimeRewardCount = true;
        this._firstTimeRewardCount = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool type;
      public bool count;
      public bool useCharacter;
      public bool description;
      public bool firstTimeRewardId;
      public bool firstTimeRewardCount;
    }

    /// <summary>
    /// No defaults are preset, so every flag starts false and a fresh Objective writes only the
    /// stop marker.
    /// </summary>
    public Objective() {
    }

    /// <summary>
    /// Fields missing from the stream are not reset, so reading into a reused instance keeps
    /// earlier values; a repeated ID keeps the last value read.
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
            if (field.Type == TType.I32) {
              // The cast accepts any 32-bit value, including ones that name no ObjectiveType
              // member. Nothing here rejects them, and ToString then prints the number instead of
              // a name.
              Type = (ThriftProtocol.ObjectiveType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Count = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              UseCharacter = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              FirstTimeRewardId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              FirstTimeRewardCount = iprot.ReadI32();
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
      TStruct struc = new TStruct("Objective");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // Casting back to int sends the enum's underlying number unchanged, so a value read and
        // written again round-trips exactly, even one outside the defined members.
        oprot.WriteI32((int)Type);
        oprot.WriteFieldEnd();
      }
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
        oprot.WriteFieldEnd();
      }
      if (__isset.useCharacter) {
        field.Name = "useCharacter";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UseCharacter);
        oprot.WriteFieldEnd();
      }
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (__isset.firstTimeRewardId) {
        field.Name = "firstTimeRewardId";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FirstTimeRewardId);
        oprot.WriteFieldEnd();
      }
      if (__isset.firstTimeRewardCount) {
        field.Name = "firstTimeRewardCount";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FirstTimeRewardCount);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints all six values whatever their flags; Type appears by member name when defined, and a
    /// null Description shows as nothing after its label.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Objective(");
      __sb.Append("Type: ");
      __sb.Append(Type);
      __sb.Append(",Count: ");
      __sb.Append(Count);
      __sb.Append(",UseCharacter: ");
      __sb.Append(UseCharacter);
      __sb.Append(",Description: ");
      __sb.Append(Description);
      __sb.Append(",FirstTimeRewardId: ");
      __sb.Append(FirstTimeRewardId);
      __sb.Append(",FirstTimeRewardCount: ");
      __sb.Append(FirstTimeRewardCount);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
