/*
 * Represents a request with no fields on a Thrift protocol. Write produces an empty struct ended
 * by the stop marker, and ToString returns just the type name in parentheses.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Debug
{
  [Serializable]
  public class UnlockAllCharactersRequest : TAbstractBase, TBase
  {
    public UnlockAllCharactersRequest() {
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
        // Only the default branch exists, so every incoming field is skipped according to its wire
        // type. The loop runs until the stop marker, leaving the protocol positioned after this
        // struct.
        switch (field.ID)
        {
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("UnlockAllCharactersRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("UnlockAllCharactersRequest(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
