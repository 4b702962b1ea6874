/*
 * Holds one offer's settings as integers, strings, booleans and a double, each with a presence
 * flag, and converts them to and from a Thrift protocol stream. Each setter raises its flag. Read
 * walks the incoming fields, matches IDs 1 to 22 against the expected wire types and assigns
 * through the setters. Write emits the flagged fields in ID order, and it sends a string field
 * only when its value is also non-null. Read and Write agree on every ID and type, so a change to
 * one must be made in the other too.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class GachaOffer : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing fields start at their type defaults: 0, false, 0.0, or null for strings. Only
    /// __isset tells a default apart from an assigned value.
    /// </summary>
    private int _gachaOfferId;
    public int GachaOfferId
    {
      get
      {
        return _gachaOfferId;
      }
      set
      {
        __isset.gachaOfferId = true;
        this._gachaOfferId = value;
      }
    }

    private int _gachaId;
    public int GachaId
    {
      get
      {
        return _gachaId;
      }
      set
      {
        __isset.gachaId = true;
        this._gachaId = value;
      }
    }

    private int _gachaWeightId;
    public int GachaWeightId
    {
      get
      {
        return _gachaWeightId;
      }
      set
      {
        __isset.gachaWeightId = true;
        this._gachaWeightId = value;
      }
    }

    private string _name;
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        // Assigning null still raises the flag, but Write skips a null string. The field is then
        // not sent, and a peer's Read leaves it unset.
        __isset.name = true;
        this._name = value;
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

    private string _textOnHome;
    public string TextOnHome
    {
      get
      {
        return _textOnHome;
      }
      set
      {
        __isset.textOnHome = true;
        this._textOnHome = value;
      }
    }

    private string _detailUrl;
    public string DetailUrl
    {
      get
      {
        return _detailUrl;
      }
      set
      {
        __isset.detailUrl = true;
        this._detailUrl = value;
      }
    }

    /// <summary>
    /// The property is named SKU, but the field header Write sends for it carries the name "sku"
    /// and ID 8.
    /// </summary>
    private string _sku;
    public string SKU
    {
      get
      {
        return _sku;
      }
      set
      {
        __isset.sku = true;
        this._sku = value;
      }
    }

    private int _currencyId;
    public int CurrencyId
    {
      get
      {
        return _currencyId;
      }
      set
      {
        __isset.currencyId = true;
        this._currencyId = value;
      }
    }

    /// <summary>
    /// Any signed 32-bit value is accepted, negatives included, and nothing here checks it against
    /// CurrencyId.
    /// </summary>
    private int _price;
    public int Price
    {
      get
      {
        return _price;
      }
      set
      {
        __isset.price = true;
        this._price = value;
      }
    }

    private int _displayOrder;
    public int DisplayOrder
    {
      get
      {
        return _displayOrder;
      }
      set
      {
        __isset.displayOrder = true;
        this._displayOrder = value;
      }
    }

    /// <summary>
    /// The three bool fields, IDs 12 to 14, travel with the Bool wire type. An assigned false is
    /// sent, while an unassigned false is not.
    /// </summary>
    private bool _displayToHome;
    public bool DisplayToHome
    {
      get
      {
        return _displayToHome;
      }
      set
      {
        __isset.displayToHome = true;
        this._displayToHome = value;
      }
    }

    private bool _popup;
    public bool Popup
    {
      get
      {
        return _popup;
      }
      set
      {
        __isset.popup = true;
        this._popup = value;
      }
    }

    private bool _popupToMissionSelect;
    public bool PopupToMissionSelect
    {
      get
      {
        return _popupToMissionSelect;
      }
      set
      {
        __isset.popupToMissionSelect = true;
        this._popupToMissionSelect = value;
      }
    }

    /// <summary>
    /// StartAt and EndAt are carried as strings. This class does not parse them or check their
    /// order against each other.
    /// </summary>
    private string _startAt;
    public string StartAt
    {
      get
      {
        return _startAt;
      }
      set
      {
        __isset.startAt = true;
        this._startAt = value;
      }
    }

    private string _endAt;
    public string EndAt
    {
      get
      {
        return _endAt;
      }
      set
      {
        __isset.endAt = true;
        this._endAt = value;
      }
    }

    /// <summary>
    /// TimeLimit and RemindTime are plain 32-bit integers with no unit or range enforced here, so
    /// negative values are stored and sent as given.
    /// </summary>
    private int _timeLimit;
    public int TimeLimit
    {
      get
      {
        return _timeLimit;
      }
      set
      {
        __isset.timeLimit = true;
        this._timeLimit = value;
      }
    }

    private int _remindTime;
    public int RemindTime
    {
      get
      {
        return _remindTime;
      }
      set
      {
        __isset.remindTime = true;
        this._remindTime = value;
      }
    }

    /// <summary>
    /// Only stored and carried. No counting or limiting against this value happens in this class.
    /// </summary>
    private int _offerClaimLimit;
    public int OfferClaimLimit
    {
      get
      {
        return _offerClaimLimit;
      }
      set
      {
        __isset.offerClaimLimit = true;
        this._offerClaimLimit = value;
      }
    }

    /// <summary>
    /// A plain integer. Nothing here resolves it to another GachaOffer or checks that one exists.
    /// </summary>
    private int _nextOfferId;
    public int NextOfferId
    {
      get
      {
        return _nextOfferId;
      }
      set
      {
        __isset.nextOfferId = true;
        this._nextOfferId = value;
      }
    }

    private int _unlockedBy;
    public int UnlockedBy
    {
      get
      {
        return _unlockedBy;
      }
      set
      {
        __isset.unlockedBy = true;
        this._unlockedBy = value;
      }
    }

    /// <summary>
    /// The only double field. It travels as ID 22 with the Double wire type, so a peer sending it
    /// under an integer type has it skipped.
    /// </summary>
    private double _showProbability;
    public double ShowProbability
    {
      get
      {
        return _showProbability;
      }
      set
      {
        __isset.showProbability = true;
        this._showProbability = value;
      }
    }


    /// <summary>
    /// A public, mutable struct with one flag per property. Clearing a flag hides that field from
    /// Write but keeps its stored value. Flags are raised only by setters, and neither Read nor
    /// Write lowers them.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool gachaOfferId;
      public bool gachaId;
      public bool gachaWeightId;
      public bool name;
      public bool description;
      public bool textOnHome;
      public bool detailUrl;
      public bool sku;
      public bool currencyId;
      public bool price;
      public bool displayOrder;
      public bool displayToHome;
      public bool popup;
      public bool popupToMissionSelect;
      public bool startAt;
      public bool endAt;
      public bool timeLimit;
      public bool remindTime;
      public bool offerClaimLimit;
      public bool nextOfferId;
      public bool unlockedBy;
      public bool showProbability;
    }

    public GachaOffer() {
    }

    /// <summary>
    /// Fields that do not appear in the stream keep their earlier values and flags, so reading into
    /// a reused instance merges rather than replaces. A field ID that appears twice keeps its last
    /// value.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Each pass reads one field header, and the loop ends only at the Stop marker.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Example: a header with ID 10 and type I32 carrying 250 sets Price to 250 and raises its
        // flag. ID 10 with type String is skipped, and Price keeps its earlier value.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              GachaOfferId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              GachaId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              GachaWeightId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // The string fields, IDs 4 to 8, 15 and 16, expect the String wire type. An empty
            // string on the wire is assigned and flagged like any other value.
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              TextOnHome = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              DetailUrl = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.String) {
              SKU = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              CurrencyId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              Price = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              DisplayOrder = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            // Bool fields accept only the Bool wire type. An integer 0 or 1 under ID 12 is skipped
            // rather than converted.
            if (field.Type == TType.Bool) {
              DisplayToHome = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Bool) {
              Popup = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Bool) {
              PopupToMissionSelect = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.String) {
              StartAt = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.String) {
              EndAt = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              TimeLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              RemindTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              OfferClaimLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.I32) {
              NextOfferId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.I32) {
              UnlockedBy = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.Double) {
              ShowProbability = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs outside 1 to 22 are skipped whole so the stream stays aligned, and a peer can send
          // extra fields without breaking this reader.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Balances ReadFieldBegin for every field, skipped ones included.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Fields go out in ascending ID order from 1 to 22. Each one is preceded by a header naming
    /// its ID and wire type, and the struct closes with a Stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("GachaOffer");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block sets Name, Type and ID again before
      // WriteFieldBegin, so nothing carries over from the previous field.
      TField field = new TField();
      // Example: a new instance with only GachaOfferId set to 3 writes a single I32 header with ID
      // 1 and the value 3, then Stop.
      if (__isset.gachaOfferId) {
        field.Name = "gachaOfferId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaOfferId);
        oprot.WriteFieldEnd();
      }
      if (__isset.gachaId) {
        field.Name = "gachaId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaId);
        oprot.WriteFieldEnd();
      }
      if (__isset.gachaWeightId) {
        field.Name = "gachaWeightId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaWeightId);
        oprot.WriteFieldEnd();
      }
      // Strings need both a raised flag and a non-null value, so a flagged null is left out. The
      // value-type fields have no null case.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (TextOnHome != null && __isset.textOnHome) {
        field.Name = "textOnHome";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TextOnHome);
        oprot.WriteFieldEnd();
      }
      if (DetailUrl != null && __isset.detailUrl) {
        field.Name = "detailUrl";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DetailUrl);
        oprot.WriteFieldEnd();
      }
      if (SKU != null && __isset.sku) {
        field.Name = "sku";
        field.Type = TType.String;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SKU);
        oprot.WriteFieldEnd();
      }
      // Value-type fields depend on the flag alone, so an assigned 0 is written and an unassigned
      // 0 is not.
      if (__isset.currencyId) {
        field.Name = "currencyId";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurrencyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.price) {
        field.Name = "price";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Price);
        oprot.WriteFieldEnd();
      }
      if (__isset.displayOrder) {
        field.Name = "displayOrder";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DisplayOrder);
        oprot.WriteFieldEnd();
      }
      if (__isset.displayToHome) {
        field.Name = "displayToHome";
        field.Type = TType.Bool;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(DisplayToHome);
        oprot.WriteFieldEnd();
      }
      if (__isset.popup) {
        field.Name = "popup";
        field.Type = TType.Bool;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Popup);
        oprot.WriteFieldEnd();
      }
      if (__isset.popupToMissionSelect) {
        field.Name = "popupToMissionSelect";
        field.Type = TType.Bool;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(PopupToMissionSelect);
        oprot.WriteFieldEnd();
      }
      // Example: with StartAt assigned a string and EndAt never assigned, field 15 is written and
      // field 16 is left out, so the peer's EndAt stays null with its flag false.
      if (StartAt != null && __isset.startAt) {
        field.Name = "startAt";
        field.Type = TType.String;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StartAt);
        oprot.WriteFieldEnd();
      }
      if (EndAt != null && __isset.endAt) {
        field.Name = "endAt";
        field.Type = TType.String;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EndAt);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeLimit) {
        field.Name = "timeLimit";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TimeLimit);
        oprot.WriteFieldEnd();
      }
      if (__isset.remindTime) {
        field.Name = "remindTime";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RemindTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.offerClaimLimit) {
        field.Name = "offerClaimLimit";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OfferClaimLimit);
        oprot.WriteFieldEnd();
      }
      if (__isset.nextOfferId) {
        field.Name = "nextOfferId";
        field.Type = TType.I32;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NextOfferId);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockedBy) {
        field.Name = "unlockedBy";
        field.Type = TType.I32;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockedBy);
        oprot.WriteFieldEnd();
      }
      // Written with the Double wire type so that it matches case 22 in Read.
      if (__isset.showProbability) {
        field.Name = "showProbability";
        field.Type = TType.Double;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ShowProbability);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends the peer's Read loop for this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Every field is printed whether flagged or not. A null string appends nothing, so "Name: " is
    /// followed directly by the next comma, and bools print as True or False.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaOffer(");
      __sb.Append("GachaOfferId: ");
      __sb.Append(GachaOfferId);
      __sb.Append(",GachaId: ");
      __sb.Append(GachaId);
      __sb.Append(",GachaWeightId: ");
      __sb.Append(GachaWeightId);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",Description: ");
      __sb.Append(Description);
      __sb.Append(",TextOnHome: ");
      __sb.Append(TextOnHome);
      __sb.Append(",DetailUrl: ");
      __sb.Append(DetailUrl);
      __sb.Append(",SKU: ");
      __sb.Append(SKU);
      __sb.Append(",CurrencyId: ");
      __sb.Append(CurrencyId);
      __sb.Append(",Price: ");
      __sb.Append(Price);
      __sb.Append(",DisplayOrder: ");
      __sb.Append(DisplayOrder);
      __sb.Append(",DisplayToHome: ");
      __sb.Append(DisplayToHome);
      __sb.Append(",Popup: ");
      __sb.Append(Popup);
      __sb.Append(",PopupToMissionSelect: ");
      __sb.Append(PopupToMissionSelect);
      __sb.Append(",StartAt: ");
      __sb.Append(StartAt);
      __sb.Append(",EndAt: ");
      __sb.Append(EndAt);
      __sb.Append(",TimeLimit: ");
      __sb.Append(TimeLimit);
      __sb.Append(",RemindTime: ");
      __sb.Append(RemindTime);
      __sb.Append(",OfferClaimLimit: ");
      __sb.Append(OfferClaimLimit);
      __sb.Append(",NextOfferId: ");
      __sb.Append(NextOfferId);
      __sb.Append(",UnlockedBy: ");
      __sb.Append(UnlockedBy);
      __sb.Append(",ShowProbability: ");
      // StringBuilder.Append formats the double with the current culture, so the decimal separator
      // can differ between machines.
      __sb.Append(ShowProbability);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
