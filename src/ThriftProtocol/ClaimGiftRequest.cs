/*
 * Carries one optional gift instance ID string to and from a Thrift struct. The setter raises
 * __isset.giftInstanceId, and Read assigns through it when field 1 arrives as a String. Write
 * sends field 1 only when that flag is set and the value is non-null; otherwise the struct holds
 * just the stop marker.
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
  public class ClaimGiftRequest : TAbstractBase, TBase
  {
    private string _giftInstanceId;
    
    [Serializable]
    public struct Isset {
      public bool giftInstanceId;
    }
    
    public Isset __isset;

    public ClaimGiftRequest() {
    }

    public string GiftInstanceId {
      get {
        return _giftInstanceId;
      }
      set {
        __isset.giftInstanceId = true;
        this._giftInstanceId = value;
      }
    }

    /// <summary>
    /// Accepts a stream without field 1 and raises no error; a fresh instance then keeps a null
    /// GiftInstanceId and a false flag.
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
              GiftInstanceId = iprot.ReadString();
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
      TStruct struc = new TStruct("ClaimGiftRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Assigning null sets the flag but still produces no field, because both conditions must
      // hold.
      if (GiftInstanceId != null && __isset.giftInstanceId) {
        field.Name = "giftInstanceId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GiftInstanceId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ClaimGiftRequest(");
      __sb.Append("GiftInstanceId: ");
      __sb.Append(GiftInstanceId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
