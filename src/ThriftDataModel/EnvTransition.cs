/*
 * Holds a two-field record, an integer Element and a double StartTime, and moves it to and from a
 * Thrift protocol. Each property setter raises a matching flag in __isset. Read assigns through
 * those setters, so the flags record which fields arrived with the expected type. Write emits only
 * flagged fields, in ascending ID order, and then a stop marker.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class EnvTransition : TAbstractBase, TBase
  {
    private int _element;
    public int Element
    {
      get
      {
        return _element;
      }
      set
      {
        __isset.element = true;
        this._element = value;
      }
    }

    private double _startTime;
    public double StartTime
    {
      get
      {
        return _startTime;
      }
      set
      {
        __isset.startTime = true;
        this._startTime = value;
      }
    }


    /// <summary>
    /// The flags live in a public value-type field, so a caller can change one in place
    /// (obj.__isset.element = false). That leaves the field out of Write without changing its
    /// stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool element;
      public bool startTime;
    }

    public EnvTransition() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Read clears neither flags nor values first, so reading into a used instance keeps earlier
      // values for fields the stream does not carry.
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
              Element = iprot.ReadI32();
            } else { 
              // If ID 1 arrives with a wire type other than I32, it is skipped, not converted, and
              // Element and its flag stay as they were.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Double) {
              StartTime = iprot.ReadDouble();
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
      TStruct struc = new TStruct("EnvTransition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.element) {
        field.Name = "element";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Element);
        oprot.WriteFieldEnd();
      }
      if (__isset.startTime) {
        field.Name = "startTime";
        field.Type = TType.Double;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(StartTime);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Both values are printed whether or not their flags are set, so an Element that was never
    /// assigned shows as 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EnvTransition(");
      __sb.Append("Element: ");
      __sb.Append(Element);
      __sb.Append(",StartTime: ");
      __sb.Append(StartTime);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
