/*
 * Wraps a single link URL string as a Thrift struct. Read decodes it from field 1, and Write
 * encodes it only when it was assigned and is non-null, with the setter recording assignment in
 * __isset.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class TutorialLink : TAbstractBase, TBase
  {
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


    /// <summary>
    /// Records whether LinkUrl was assigned. The setter raises it, Read raises it through the
    /// setter, and Write requires it together with a non-null value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool linkUrl;
    }

    public TutorialLink() {
    }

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
              LinkUrl = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any field other than a string under ID 1 is skipped, leaving LinkUrl and its flag
          // unchanged. Input holding only the Stop marker yields a fresh object whose LinkUrl is
          // still null.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("TutorialLink");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (LinkUrl != null && __isset.linkUrl) {
        field.Name = "linkUrl";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(LinkUrl);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("TutorialLink(");
      __sb.Append("LinkUrl: ");
      __sb.Append(LinkUrl);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
