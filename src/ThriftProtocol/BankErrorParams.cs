/*
 * Carries one optional message string to and from a Thrift struct, with an Isset flag recording
 * whether the message was assigned. Read sets it only when field 1 arrives as a String. Write
 * emits it only when it is both flagged and non-null, so either side may send an empty struct.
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
  public class BankErrorParams : TAbstractBase, TBase
  {
    private string _message;
    
    [Serializable]
    public struct Isset {
      public bool message;
    }
    
    /// <summary>
    /// Public and mutable; the Message setter raises the flag even when assigning null, which is
    /// why Write also tests for null.
    /// </summary>
    public Isset __isset;

    public BankErrorParams() {
    }

    public string Message {
      get {
        return _message;
      }
      set {
        __isset.message = true;
        this._message = value;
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
            if (field.Type == TType.String) {
              Message = iprot.ReadString();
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
      // Read never clears earlier state, so a reused instance keeps its old Message if field 1 is
      // absent.
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("BankErrorParams");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("BankErrorParams(");
      __sb.Append("Message: ");
      __sb.Append(Message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
