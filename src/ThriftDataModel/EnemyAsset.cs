/*
 * Pairs an asset string with an int bundle ID and carries the pair over a Thrift protocol. Setters
 * raise flags in __isset, and Read assigns through those setters. Write emits only flagged fields,
 * the string also needing to be non-null, while ToString prints both values regardless of flags.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class EnemyAsset : TAbstractBase, TBase
  {
    private string _asset;
    public string Asset
    {
      get
      {
        return _asset;
      }
      set
      {
        __isset.asset = true;
        this._asset = value;
      }
    }

    private int _bundleId;
    public int BundleId
    {
      get
      {
        return _bundleId;
      }
      set
      {
        __isset.bundleId = true;
        this._bundleId = value;
      }
    }


    /// <summary>
    /// Both flags start false, so a new EnemyAsset writes only a stop marker.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool asset;
      public bool bundleId;
    }

    public EnemyAsset() {
    }

    /// <summary>
    /// Field 1 must be a string and field 2 an I32; anything else, including unknown IDs, is
    /// skipped, and fields not present keep their prior values.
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
              Asset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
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
      TStruct struc = new TStruct("EnemyAsset");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Asset = null raises the flag yet still leaves field 1 out because of the null test.
      if (Asset != null && __isset.asset) {
        field.Name = "asset";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Asset);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// A null Asset prints as an empty slot after the label.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EnemyAsset(");
      __sb.Append("Asset: ");
      __sb.Append(Asset);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
