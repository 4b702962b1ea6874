/*
 * Carries one optional string, transactionId, as Thrift field 1, and reads and writes it through a
 * TProtocol. A presence flag in __isset decides whether Write sends it.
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
  public class TransactionMessage : TAbstractBase, TBase
  {
    private string _transactionId;
    
    [Serializable]
    public struct Isset {
      public bool transactionId;
    }
    
    public Isset __isset;

    public TransactionMessage() {
    }

    public string TransactionId {
      get {
        return _transactionId;
      }
      // Raises the flag even for null. Write still skips a null value.
      set {
        __isset.transactionId = true;
        this._transactionId = value;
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
            // A wrong wire type is skipped whole, which leaves TransactionId unchanged.
            if (field.Type == TType.String) {
              TransactionId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped so newer senders stay readable.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("TransactionMessage");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Sent only when the value is non-null and flagged. Clearing __isset.transactionId
      // suppresses it.
      if (TransactionId != null && __isset.transactionId) {
        field.Name = "transactionId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TransactionId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("TransactionMessage(");
      __sb.Append("TransactionId: ");
      // A null TransactionId appends nothing after the label.
      __sb.Append(TransactionId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
