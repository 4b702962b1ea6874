/*
 * Names the gacha offer to spin by its int id, sent as optional I32 field 1 of a Thrift struct.
 * The setter marks __isset.gachaOfferId, and Write emits the id only when it is marked. A request
 * built without setting it goes out holding just the stop marker, and the receiving Read leaves
 * its id at 0 with the flag false.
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
  public class GachaSpinRequest : TAbstractBase, TBase
  {
    private int _gachaOfferId;
    
    [Serializable]
    public struct Isset {
      public bool gachaOfferId;
    }
    
    public Isset __isset;

    public GachaSpinRequest() {
    }

    public int GachaOfferId {
      get {
        return _gachaOfferId;
      }
      set {
        __isset.gachaOfferId = true;
        this._gachaOfferId = value;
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
        // Any field other than id 1 is skipped, so this reader accepts input carrying fields it
        // doesn't know.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              GachaOfferId = iprot.ReadI32();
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
      TStruct struc = new TStruct("GachaSpinRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An id explicitly set to 0 is still sent, since the check looks only at the flag.
      if (__isset.gachaOfferId) {
        field.Name = "gachaOfferId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaOfferId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaSpinRequest(");
      __sb.Append("GachaOfferId: ");
      __sb.Append(GachaOfferId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
