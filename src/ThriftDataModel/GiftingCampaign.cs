/*
 * Carries two string fields, CampaignId and CampaignType, and reads and writes them as a Thrift
 * struct. Setters raise flags in __isset, and Read assigns through the setters. Write emits only
 * fields whose flag is set and whose value is not null.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class GiftingCampaign : TAbstractBase, TBase
  {
    private string _campaignId;
    public string CampaignId
    {
      get
      {
        return _campaignId;
      }
      // Any assignment, including null, marks the field as set.
      set
      {
        __isset.campaignId = true;
        this._campaignId = value;
      }
    }

    private string _campaignType;
    public string CampaignType
    {
      get
      {
        return _campaignType;
      }
      set
      {
        __isset.campaignType = true;
        this._campaignType = value;
      }
    }


    /// <summary>
    /// These flags decide what Write sends. Read never clears them, so a reused instance keeps
    /// earlier values for fields absent from the stream.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool campaignId;
      public bool campaignType;
    }

    public GiftingCampaign() {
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
        // Only IDs 1 and 2 are known. Anything else, or a known ID with a non-string type, is
        // skipped so the rest of the struct still parses.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              CampaignId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              CampaignType = iprot.ReadString();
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
      TStruct struc = new TStruct("GiftingCampaign");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Both checks are needed: a null string with its flag set is omitted, so a reader sees an
      // absent field rather than an empty one.
      if (CampaignId != null && __isset.campaignId) {
        field.Name = "campaignId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CampaignId);
        oprot.WriteFieldEnd();
      }
      if (CampaignType != null && __isset.campaignType) {
        field.Name = "campaignType";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CampaignType);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Unset or null fields leave nothing after their labels, e.g. GiftingCampaign(CampaignId:
    /// ,CampaignType: ).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GiftingCampaign(");
      __sb.Append("CampaignId: ");
      __sb.Append(CampaignId);
      __sb.Append(",CampaignType: ");
      __sb.Append(CampaignType);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
