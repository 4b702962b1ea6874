/*
 * Holds five optional Thrift fields, each with an isset flag that its setter raises. Read parses
 * fields by id in any order and stores each through its property, so parsed fields count as set.
 * Write emits only fields whose flag is set, plus a non-null value for strings, then the stop
 * marker.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class Affinity : TAbstractBase, TBase
  {
    private string _affinityName;
    public string AffinityName
    {
      get
      {
        return _affinityName;
      }
      set
      {
        // Any assignment raises the flag, even null; Write still leaves out a null string.
        __isset.affinityName = true;
        this._affinityName = value;
      }
    }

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

    private string _labelAsset;
    public string LabelAsset
    {
      get
      {
        return _labelAsset;
      }
      set
      {
        __isset.labelAsset = true;
        this._labelAsset = value;
      }
    }

    private string _tagAsset;
    public string TagAsset
    {
      get
      {
        return _tagAsset;
      }
      set
      {
        __isset.tagAsset = true;
        this._tagAsset = value;
      }
    }

    /// <summary>
    /// An int has no null case, so its isset flag alone decides whether Write emits it.
    /// </summary>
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
    /// The flags are public fields, so clearing one drops that field from Write without changing
    /// its stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool affinityName;
      public bool description;
      public bool labelAsset;
      public bool tagAsset;
      public bool bundleId;
    }

    /// <summary>
    /// All flags start false, so a fresh instance writes only the field stop.
    /// </summary>
    public Affinity() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // The loop ends only on the Stop marker, which Write always emits last.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Ids 1 to 5 match those Write uses. A known id with the wrong wire type is skipped,
        // leaving that property and its flag untouched.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              // Assigning through the property raises the flag, so a read followed by a write
              // keeps the field.
              AffinityName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              LabelAsset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              TagAsset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped, so data carrying extra fields still reads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Affinity");
      oprot.WriteStructBegin(struc);
      // One TField is reused; its name, type and id are set again before each field.
      TField field = new TField();
      if (AffinityName != null && __isset.affinityName) {
        field.Name = "affinityName";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AffinityName);
        oprot.WriteFieldEnd();
      }
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (LabelAsset != null && __isset.labelAsset) {
        field.Name = "labelAsset";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(LabelAsset);
        oprot.WriteFieldEnd();
      }
      if (TagAsset != null && __isset.tagAsset) {
        field.Name = "tagAsset";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TagAsset);
        oprot.WriteFieldEnd();
      }
      // For example, BundleId = 0 assigned explicitly writes id 5 with value 0, while an
      // unassigned BundleId writes nothing.
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Null strings append as empty text, and BundleId prints its value even when unset.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Affinity(");
      __sb.Append("AffinityName: ");
      __sb.Append(AffinityName);
      __sb.Append(",Description: ");
      __sb.Append(Description);
      __sb.Append(",LabelAsset: ");
      __sb.Append(LabelAsset);
      __sb.Append(",TagAsset: ");
      __sb.Append(TagAsset);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
