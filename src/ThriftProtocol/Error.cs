/*
 * Holds an error code, a message and up to four optional parameter structs, and reads and writes
 * them with the Thrift protocol. The static factories choose the code and the message. Setting an
 * optional struct through its property also raises its flag in __isset. Write always emits fields
 * 1 and 2, emits each optional field only when it is non-null and flagged, and ends with a stop
 * marker. Read accepts fields in any order, skips unknown ids and ids with the wrong wire type,
 * and throws when field 1 or 2 never arrived.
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
  public class Error : TAbstractBase, TBase
  {
    private BinaryUpdateParams _binaryUpdateParams;
    private MaintenanceMessageParams _maintenanceMessageParams;
    private UpdateDataModelParams _updateDataModelParams;
    private BankErrorParams _bankErrorParams;

    public ErrorCode ErrorCode { get; set; }

    public string ErrorString { get; set; }

    public BinaryUpdateParams BinaryUpdateParams
    {
      get
      {
        return _binaryUpdateParams;
      }
      set
      {
        // Write includes this field only when the flag is set, and assigning null still raises the
        // flag, so Write also checks for null.
        __isset.binaryUpdateParams = true;
        this._binaryUpdateParams = value;
      }
    }

    public MaintenanceMessageParams MaintenanceMessageParams
    {
      get
      {
        return _maintenanceMessageParams;
      }
      set
      {
        __isset.maintenanceMessageParams = true;
        this._maintenanceMessageParams = value;
      }
    }

    public UpdateDataModelParams UpdateDataModelParams
    {
      get
      {
        return _updateDataModelParams;
      }
      set
      {
        __isset.updateDataModelParams = true;
        this._updateDataModelParams = value;
      }
    }

    public BankErrorParams BankErrorParams
    {
      get
      {
        return _bankErrorParams;
      }
      set
      {
        __isset.bankErrorParams = true;
        this._bankErrorParams = value;
      }
    }


    public static Error BinaryUpdate(BinaryUpdateParams binaryUpdateParams)
    {
      return new Error(binaryUpdateParams);
    }

    public static Error None(string message)
    {
      return new Error(ThriftProtocol.ErrorCode.None, message);
    }

    public static Error Deserialize(string message)
    {
      return new Error(ThriftProtocol.ErrorCode.Deserialize, message);
    }

    public static Error Exception(System.Exception e)
    {
      // The message is the full exception text, including its stack trace.
      return new Error(ThriftProtocol.ErrorCode.Exception, e.ToString());
    }

    public static Error Communication(string message)
    {
      return new Error(ThriftProtocol.ErrorCode.Communication, message);
    }

    public static Error OutOfSync(string message)
    {
      return new Error(ThriftProtocol.ErrorCode.OutOfSync, message);
    }

    /// <summary>
    /// Chains to the code-and-message constructor with an empty message, then sets the params
    /// through the property so its isset flag is raised.
    /// </summary>
    public Error(BinaryUpdateParams updateParams) : this(ThriftProtocol.ErrorCode.BinaryUpdate, string.Empty){
      BinaryUpdateParams = updateParams;
    }

    public Error() {
    }

    public Error(ErrorCode errorCode, string errorString) : this() {
      this.ErrorCode = errorCode;
      this.ErrorString = errorString;
    }

    public void Read (TProtocol iprot)
    {
      // These track the two required fields, so a struct missing either one is rejected once the
      // stop marker is reached.
      bool isset_errorCode = false;
      bool isset_errorString = false;
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // A field of type Stop marks the end of the struct.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The code arrives as a 32-bit integer and is cast to the enum without checking that
            // it names a defined value.
            if (field.Type == TType.I32) {
              ErrorCode = (ErrorCode)iprot.ReadI32();
              isset_errorCode = true;
            } else { 
              // A field whose wire type does not match what this id expects is skipped, which
              // keeps the stream lined up for the next field.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              ErrorString = iprot.ReadString();
              isset_errorString = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct) {
              // Assigning through the property raises the matching isset flag, so a struct that
              // was read is written back out with this field.
              BinaryUpdateParams = new BinaryUpdateParams();
              BinaryUpdateParams.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              MaintenanceMessageParams = new MaintenanceMessageParams();
              MaintenanceMessageParams.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct) {
              UpdateDataModelParams = new UpdateDataModelParams();
              UpdateDataModelParams.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Struct) {
              BankErrorParams = new BankErrorParams();
              BankErrorParams.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped, so data from a sender with extra fields still reads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // Both checks run after ReadStructEnd, so the whole struct has been consumed when the
      // exception is thrown.
      if (!isset_errorCode)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_errorString)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Error");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field header, with its name, type and id reset
      // before each write.
      TField field = new TField();
      field.Name = "errorCode";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)ErrorCode);
      oprot.WriteFieldEnd();
      field.Name = "errorString";
      field.Type = TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ErrorString);
      oprot.WriteFieldEnd();
      // Optional structs go out only when they are both set and flagged, so an Error made by a
      // factory without params writes just fields 1 and 2.
      if (BinaryUpdateParams != null && __isset.binaryUpdateParams) {
        field.Name = "binaryUpdateParams";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        BinaryUpdateParams.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (MaintenanceMessageParams != null && __isset.maintenanceMessageParams) {
        field.Name = "maintenanceMessageParams";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        MaintenanceMessageParams.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (UpdateDataModelParams != null && __isset.updateDataModelParams) {
        field.Name = "updateDataModelParams";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        UpdateDataModelParams.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (BankErrorParams != null && __isset.bankErrorParams) {
        field.Name = "bankErrorParams";
        field.Type = TType.Struct;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        BankErrorParams.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the field loop in Read.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Gives output such as Error(ErrorCode: None,ErrorString: msg,BinaryUpdateParams:
    /// &lt;null&gt;,...), with absent structs shown as &lt;null&gt;.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Error(");
      __sb.Append("ErrorCode: ");
      __sb.Append(ErrorCode);
      __sb.Append(",ErrorString: ");
      __sb.Append(ErrorString);
      __sb.Append(",BinaryUpdateParams: ");
      __sb.Append(BinaryUpdateParams== null ? "<null>" : BinaryUpdateParams.ToString());
      __sb.Append(",MaintenanceMessageParams: ");
      __sb.Append(MaintenanceMessageParams== null ? "<null>" : MaintenanceMessageParams.ToString());
      __sb.Append(",UpdateDataModelParams: ");
      __sb.Append(UpdateDataModelParams== null ? "<null>" : UpdateDataModelParams.ToString());
      __sb.Append(",BankErrorParams: ");
      __sb.Append(BankErrorParams== null ? "<null>" : BankErrorParams.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

    /// <summary>
    /// Holds one flag per optional field, all false in a new Error, and only the property setters
    /// raise them.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool binaryUpdateParams;
      public bool maintenanceMessageParams;
      public bool updateDataModelParams;
      public bool bankErrorParams;
    }
    public Error.Isset __isset;
  }

}
