/*
 * Holds a name and a link string and moves them through a TProtocol as struct "PlayerRelation".
 * Setters flag fields in __isset. Write sends a field only when it is both flagged and non-null,
 * and Read fills the properties through the setters, skipping unknown IDs or wire types that do
 * not match.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class PlayerRelation : TAbstractBase, TBase
  {
    private string _name;
    /// <summary>
    /// Field 1, type String. Null can be assigned and is flagged, but it is left out of Write.
    /// </summary>
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    private string _linkUrl;
    public string LinkUrl
    {
      get
      {
        return _linkUrl;
      }
      set
      {
        __isset.linkUrl = true;
        this._linkUrl = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool name;
      public bool linkUrl;
    }

    /// <summary>
    /// Nothing is preset, so a fresh instance writes only the stop marker.
    /// </summary>
    public PlayerRelation() {
    }

    /// <summary>
    /// Both known fields must arrive as String; a field 1 or 2 of any other type is skipped and
    /// leaves that property unchanged. Fields not present in the stream keep their prior values and
    /// flags.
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
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              LinkUrl = iprot.ReadString();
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
      TStruct struc = new TStruct("PlayerRelation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Both fields follow the same rule: null values are dropped even when flagged.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (LinkUrl != null && __isset.linkUrl) {
        field.Name = "linkUrl";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(LinkUrl);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints both strings whatever their flags; a null shows as nothing after its label.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PlayerRelation(");
      __sb.Append("Name: ");
      __sb.Append(Name);
      __sb.Append(",LinkUrl: ");
      __sb.Append(LinkUrl);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
