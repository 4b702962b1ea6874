/*
 * Holds a description string and an integer TimeAfterLastPlay and carries them as a Thrift struct.
 * Setters mark fields in __isset, and Read assigns through those setters. Write sends only the
 * marked fields and skips a null description.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class LocalNotification : TAbstractBase, TBase
  {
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

    private int _timeAfterLastPlay;
    public int TimeAfterLastPlay
    {
      get
      {
        return _timeAfterLastPlay;
      }
      // Setting 0 still marks the field, so Write sends the zero.
      set
      {
        __isset.timeAfterLastPlay = true;
        this._timeAfterLastPlay = value;
      }
    }


    /// <summary>
    /// The flags persist across Read calls because Read never resets them; a field absent from a
    /// later stream keeps its old value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool description;
      public bool timeAfterLastPlay;
    }

    public LocalNotification() {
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
        // ID 1 must be a string and ID 2 an I32. A mismatch, or any other ID, is skipped so
        // reading continues.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              TimeAfterLastPlay = iprot.ReadI32();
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
      TStruct struc = new TStruct("LocalNotification");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Description needs its flag and a non-null value; TimeAfterLastPlay below needs only its
      // flag.
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeAfterLastPlay) {
        field.Name = "timeAfterLastPlay";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TimeAfterLastPlay);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints both fields regardless of flags; a missing description leaves nothing after its
    /// label.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LocalNotification(");
      __sb.Append("Description: ");
      __sb.Append(Description);
      __sb.Append(",TimeAfterLastPlay: ");
      __sb.Append(TimeAfterLastPlay);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
