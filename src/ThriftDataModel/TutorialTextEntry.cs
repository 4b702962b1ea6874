/*
 * Pairs a title and a body text as a Thrift struct with string fields 1 and 2. Setters raise the
 * matching __isset flag, and Read assigns through those setters. Write emits a field only when its
 * flag is raised and its value is non-null, so a round trip keeps which of the two were present.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class TutorialTextEntry : TAbstractBase, TBase
  {
    private string _title;
    public string Title
    {
      get
      {
        return _title;
      }
      set
      {
        __isset.title = true;
        this._title = value;
      }
    }

    private string _text;
    public string Text
    {
      get
      {
        return _text;
      }
      set
      {
        __isset.text = true;
        this._text = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool title;
      public bool text;
    }

    public TutorialTextEntry() {
    }

    /// <summary>
    /// Existing values are not cleared first. A field absent from the input keeps whatever value
    /// and flag the object already had.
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
              Title = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Text = iprot.ReadString();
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

    /// <summary>
    /// Fields are written in ascending ID order. One TField is reused, and each block sets its
    /// Name, Type and ID before WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("TutorialTextEntry");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Title != null && __isset.title) {
        field.Name = "title";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      if (Text != null && __isset.text) {
        field.Name = "text";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Text);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints both properties regardless of flags, and a null string appends nothing. For example,
    /// with Title null and Text "hi" the result is TutorialTextEntry(Title: ,Text: hi).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("TutorialTextEntry(");
      __sb.Append("Title: ");
      __sb.Append(Title);
      __sb.Append(",Text: ");
      __sb.Append(Text);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
