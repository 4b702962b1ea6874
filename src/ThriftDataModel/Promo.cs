/*
 * Holds a promotion record of three text fields and one integer, and moves it to and from a Thrift
 * protocol stream. Each property setter raises a matching flag in __isset. Write checks those
 * flags, so only assigned fields go on the wire. Read assigns through the same setters, so a
 * decoded object reports exactly the fields the stream carried. Field IDs 1 to 4 and their wire
 * types form the contract with peers, so changing either breaks decoding of existing data.
 * ToString ignores the flags and prints every field.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class Promo : TAbstractBase, TBase
  {
    private string _name;
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        // Assigning any value, null included, marks the field as present; Write still leaves out a
        // null string despite the flag.
        __isset.name = true;
        this._name = value;
      }
    }

    private string _displayName;
    public string DisplayName
    {
      get
      {
        return _displayName;
      }
      set
      {
        __isset.displayName = true;
        this._displayName = value;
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

    private int _enable;
    public int Enable
    {
      get
      {
        return _enable;
      }
      set
      {
        __isset.enable = true;
        this._enable = value;
      }
    }


    /// <summary>
    /// Public so callers can clear a flag to keep an assigned field out of Write; a fresh object
    /// starts with every flag false.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool name;
      public bool displayName;
      public bool linkUrl;
      public bool enable;
    }

    public Promo() {
    }

    /// <summary>
    /// Reads fields until the Stop marker, in whatever order the stream presents them. Fields that
    /// never appear keep their current values and flags, so reusing an object for a second read can
    /// carry data over from the first.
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
            // A known ID with an unexpected wire type is skipped rather than misread, and Name is
            // left untouched.
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              DisplayName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              LinkUrl = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Enable = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Unknown IDs are skipped, so data from a peer that sends extra fields still decodes.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Promo");
      oprot.WriteStructBegin(struc);
      // One TField is reused; its name, type and ID are all reassigned before each
      // WriteFieldBegin.
      TField field = new TField();
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (DisplayName != null && __isset.displayName) {
        field.Name = "displayName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DisplayName);
        oprot.WriteFieldEnd();
      }
      if (LinkUrl != null && __isset.linkUrl) {
        field.Name = "linkUrl";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(LinkUrl);
        oprot.WriteFieldEnd();
      }
      // An integer has no null, so the flag alone decides. An explicit Enable of 0 is written,
      // while an unset one is omitted and reads back as the default 0 on a fresh object.
      if (__isset.enable) {
        field.Name = "enable";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Enable);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends Read's loop on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Example: with Name "A", Enable 1 and nothing else set, this gives "Promo(Name:
    /// A,DisplayName: ,LinkUrl: ,Enable: 1)", because a null string appends nothing.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Promo(");
      __sb.Append("Name: ");
      __sb.Append(Name);
      __sb.Append(",DisplayName: ");
      __sb.Append(DisplayName);
      __sb.Append(",LinkUrl: ");
      __sb.Append(LinkUrl);
      __sb.Append(",Enable: ");
      __sb.Append(Enable);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
