/*
 * Holds a single int count as optional field 1 of a Thrift struct. The setter flags it, Write
 * emits it only when it is flagged, and Read restores it through the setter. A count never sent
 * reads back as 0 with the flag false, and only the flag distinguishes that from a sent 0.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol
{
  [Serializable]
  public class GachaOfferState : TAbstractBase, TBase
  {
    private int _count;
    
    [Serializable]
    public struct Isset {
      public bool count;
    }
    
    public Isset __isset;

    public GachaOfferState() {
    }

    public int Count {
      get {
        return _count;
      }
      set {
        __isset.count = true;
        this._count = value;
      }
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
            // A count sent as any type other than I32 is skipped, so a type mismatch looks to
            // callers like an absent count.
            if (field.Type == TType.I32) {
              Count = iprot.ReadI32();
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
      TStruct struc = new TStruct("GachaOfferState");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Zero and negative counts are written like any other value; only the flag gates output.
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaOfferState(");
      __sb.Append("Count: ");
      __sb.Append(Count);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
