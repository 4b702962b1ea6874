/*
 * Holds a named group that refers to characters by integer id, together with an asset string and a
 * bundle id, and converts it to and from Thrift with the same set-flag scheme as Character:
 * setters raise __isset flags, Read assigns through those setters, and Write emits only flagged
 * fields, reference-typed ones only when non-null. The ids are plain ints; nothing here checks
 * them against Character records.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class CharacterGroupMaster : TAbstractBase, TBase
  {
    private string _groupName;
    public string GroupName
    {
      get
      {
        return _groupName;
      }
      set
      {
        __isset.groupName = true;
        this._groupName = value;
      }
    }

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
    /// The setter stores the caller's list reference, so later changes made through either
    /// reference show up in a subsequent Write.
    /// </summary>
    private List<int> _characterIds;
    public List<int> CharacterIds
    {
      get
      {
        return _characterIds;
      }
      set
      {
        __isset.characterIds = true;
        this._characterIds = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool groupName;
      public bool asset;
      public bool bundleId;
      public bool characterIds;
    }

    public CharacterGroupMaster() {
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
              GroupName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Asset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // A list field replaces CharacterIds with a new list, so ids from an earlier Read are
            // discarded rather than merged. Exactly Count elements are read as I32; a count of 0
            // yields an empty, flagged list, which Write sends back as an empty list rather than
            // omitting it.
            if (field.Type == TType.List) {
              {
                CharacterIds = new List<int>();
                TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  int _elem3;
                  _elem3 = iprot.ReadI32();
                  CharacterIds.Add(_elem3);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped by type, as in Character.Read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("CharacterGroupMaster");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (GroupName != null && __isset.groupName) {
        field.Name = "groupName";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GroupName);
        oprot.WriteFieldEnd();
      }
      if (Asset != null && __isset.asset) {
        field.Name = "asset";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Asset);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      // A null list is omitted even when flagged; otherwise the header carries element type I32
      // and the current count, and the elements follow in list order, so [3, 8] writes count 2,
      // then 3, then 8.
      if (CharacterIds != null && __isset.characterIds) {
        field.Name = "characterIds";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, CharacterIds.Count));
          foreach (int _iter4 in CharacterIds)
          {
            oprot.WriteI32(_iter4);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CharacterGroupMaster(");
      __sb.Append("GroupName: ");
      __sb.Append(GroupName);
      __sb.Append(",Asset: ");
      __sb.Append(Asset);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      // List<int> has no element-wise ToString, so this appends the list's type name rather than
      // the ids, and a null list appends nothing.
      __sb.Append(",CharacterIds: ");
      __sb.Append(CharacterIds);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
