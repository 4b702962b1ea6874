/*
 * Carries a tag text and an integer display flag as a Thrift struct with fields 1 and 2. Each
 * setter raises the matching __isset flag. Read assigns decoded values through those setters, and
 * Write checks the flags, so an object written and read back reports the same fields as present.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class StoreItemTagText : TAbstractBase, TBase
  {
    private string _text;
    public string Text
    {
      get
      {
        return _text;
      }
      // The flag is raised even for null. Write also requires a non-null Text, so assigning null
      // keeps field 1 off the wire.
      set
      {
        __isset.text = true;
        this._text = value;
      }
    }

    private int _displayFlg;
    public int DisplayFlg
    {
      get
      {
        return _displayFlg;
      }
      set
      {
        __isset.displayFlg = true;
        this._displayFlg = value;
      }
    }


    /// <summary>
    /// These presence flags are public. Clearing one leaves that field out of Write while the
    /// stored value stays.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool text;
      public bool displayFlg;
    }

    public StoreItemTagText() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Stop ends the struct. Mismatched wire types and unknown IDs are skipped, so decoding
        // goes on with the next field instead of failing.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Text = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              DisplayFlg = iprot.ReadI32();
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
      TStruct struc = new TStruct("StoreItemTagText");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Text != null && __isset.text) {
        field.Name = "text";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Text);
        oprot.WriteFieldEnd();
      }
      // An int has no null, so the flag alone decides. A DisplayFlg that was never set is omitted,
      // while an explicit DisplayFlg = 0 is written.
      if (__isset.displayFlg) {
        field.Name = "displayFlg";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DisplayFlg);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("StoreItemTagText(");
      __sb.Append("Text: ");
      __sb.Append(Text);
      __sb.Append(",DisplayFlg: ");
      __sb.Append(DisplayFlg);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
