/*
 * Carries one record of sixteen fields (integers, strings and one double) and converts it to and
 * from a Thrift protocol stream. Every property setter raises the matching flag in __isset. Read
 * assigns through those setters, so after a read the flags show which fields arrived with the
 * expected type. Write walks IDs 1 to 16 in order and emits only flagged fields, and string fields
 * must also be non-null. ToString ignores the flags and prints every current value.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class EventMaster : TAbstractBase, TBase
  {
    /// <summary>
    /// The backing field holds the value and the flag records presence. Reading the property never
    /// consults the flag, so an EventId that was never set reads as 0.
    /// </summary>
    private int _eventId;
    public int EventId
    {
      get
      {
        return _eventId;
      }
      set
      {
        // The flag is raised on every assignment, even of 0. A deliberately set zero is therefore
        // written, while a never-assigned EventId, also 0, is not.
        __isset.eventId = true;
        this._eventId = value;
      }
    }

    private string _eventName;
    public string EventName
    {
      get
      {
        return _eventName;
      }
      set
      {
        // Assigning null still raises the flag, but Write's null check then drops the field, so
        // null and never-set look the same on the wire.
        __isset.eventName = true;
        this._eventName = value;
      }
    }

    private string _title;
    public string Title
    {
      get
      {
        return _title;
      }
      set
      {
        __isset.title = true;
        this._title = value;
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

    private string _eventAsset;
    public string EventAsset
    {
      get
      {
        return _eventAsset;
      }
      set
      {
        __isset.eventAsset = true;
        this._eventAsset = value;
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

    private string _url;
    public string Url
    {
      get
      {
        return _url;
      }
      set
      {
        __isset.url = true;
        this._url = value;
      }
    }

    /// <summary>
    /// Dates are held as plain strings. Nothing here parses or checks their format, and an empty
    /// string is written like any other non-null value.
    /// </summary>
    private string _startDate;
    public string StartDate
    {
      get
      {
        return _startDate;
      }
      set
      {
        __isset.startDate = true;
        this._startDate = value;
      }
    }

    private string _endDate;
    public string EndDate
    {
      get
      {
        return _endDate;
      }
      set
      {
        __isset.endDate = true;
        this._endDate = value;
      }
    }

    private int _mapId;
    public int MapId
    {
      get
      {
        return _mapId;
      }
      set
      {
        __isset.mapId = true;
        this._mapId = value;
      }
    }

    /// <summary>
    /// The three mission IDs are independent integers, and nothing here relates them or requires
    /// any of them to be nonzero.
    /// </summary>
    private int _easyMissionId;
    public int EasyMissionId
    {
      get
      {
        return _easyMissionId;
      }
      set
      {
        __isset.easyMissionId = true;
        this._easyMissionId = value;
      }
    }

    private int _normalMissionId;
    public int NormalMissionId
    {
      get
      {
        return _normalMissionId;
      }
      set
      {
        __isset.normalMissionId = true;
        this._normalMissionId = value;
      }
    }

    private int _hardMissionId;
    public int HardMissionId
    {
      get
      {
        return _hardMissionId;
      }
      set
      {
        __isset.hardMissionId = true;
        this._hardMissionId = value;
      }
    }

    /// <summary>
    /// BonusCharacterGroup and BonusCharacterMultiplier have separate flags, so either can be
    /// written without the other.
    /// </summary>
    private int _bonusCharacterGroup;
    public int BonusCharacterGroup
    {
      get
      {
        return _bonusCharacterGroup;
      }
      set
      {
        __isset.bonusCharacterGroup = true;
        this._bonusCharacterGroup = value;
      }
    }

    private double _bonusCharacterMultiplier;
    public double BonusCharacterMultiplier
    {
      get
      {
        return _bonusCharacterMultiplier;
      }
      set
      {
        __isset.bonusCharacterMultiplier = true;
        this._bonusCharacterMultiplier = value;
      }
    }


    /// <summary>
    /// There is one flag per property, and all are false after construction. Write consults them,
    /// so clearing a flag directly hides that field from Write while its value stays readable.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool eventId;
      public bool eventName;
      public bool title;
      public bool description;
      public bool textOnHome;
      public bool eventAsset;
      public bool bundleId;
      public bool url;
      public bool startDate;
      public bool endDate;
      public bool mapId;
      public bool easyMissionId;
      public bool normalMissionId;
      public bool hardMissionId;
      public bool bonusCharacterGroup;
      public bool bonusCharacterMultiplier;
    }

    /// <summary>
    /// Leaves every value at its default (0, null, 0.0) and every flag false, so Write on a fresh
    /// instance emits only the stop marker.
    /// </summary>
    public EventMaster() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      // Nothing is reset first: on a reused instance, fields missing from the stream keep their
      // earlier values and flags.
      iprot.ReadStructBegin();
      while (true)
      {
        // Each iteration consumes one field header, and the loop ends only at the stop marker that
        // Write places after the last field.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch is by numeric ID, not by name. If an ID appears twice, the later value
        // overwrites the earlier one.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              EventId = iprot.ReadI32();
            } else { 
              // A known ID with an unexpected wire type is skipped, which consumes its value so
              // the next header is read at the right position. The property and its flag stay
              // unchanged.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              // An empty string read here counts as set and is written back, unlike null.
              EventName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Title = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Description = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              TextOnHome = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              EventAsset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.String) {
              Url = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.String) {
              StartDate = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.String) {
              EndDate = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              MapId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              EasyMissionId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I32) {
              NormalMissionId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              HardMissionId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.I32) {
              BonusCharacterGroup = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            // Field 16 accepts only the Double wire type, so an I32 sent under this ID is skipped,
            // not widened.
            if (field.Type == TType.Double) {
              BonusCharacterMultiplier = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs other than 1 to 16 are skipped the same way, so extra fields are dropped instead
          // of failing the read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs for every non-stop header, including skipped ones, so each ReadFieldBegin is paired
        // with a ReadFieldEnd.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Read matches fields only by ID and wire type, never by the names set here.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("EventMaster");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block overwrites Name, Type and ID before
      // WriteFieldBegin, so the three assignments must stay together.
      TField field = new TField();
      // Integer fields need only their flag. Example: with only EventId = 5 and EventName = null
      // assigned, Write emits field 1 carrying 5, drops field 2 because it is null, then writes
      // the stop marker.
      if (__isset.eventId) {
        field.Name = "eventId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EventId);
        oprot.WriteFieldEnd();
      }
      // A string field is written only when its value is non-null and its flag is raised.
      if (EventName != null && __isset.eventName) {
        field.Name = "eventName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EventName);
        oprot.WriteFieldEnd();
      }
      if (Title != null && __isset.title) {
        field.Name = "title";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      if (Description != null && __isset.description) {
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
      }
      if (TextOnHome != null && __isset.textOnHome) {
        field.Name = "textOnHome";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TextOnHome);
        oprot.WriteFieldEnd();
      }
      if (EventAsset != null && __isset.eventAsset) {
        field.Name = "eventAsset";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EventAsset);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      if (Url != null && __isset.url) {
        field.Name = "url";
        field.Type = TType.String;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      if (StartDate != null && __isset.startDate) {
        field.Name = "startDate";
        field.Type = TType.String;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StartDate);
        oprot.WriteFieldEnd();
      }
      if (EndDate != null && __isset.endDate) {
        field.Name = "endDate";
        field.Type = TType.String;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EndDate);
        oprot.WriteFieldEnd();
      }
      // MapId and the integer fields after it follow the same flag-only rule as EventId.
      if (__isset.mapId) {
        field.Name = "mapId";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MapId);
        oprot.WriteFieldEnd();
      }
      if (__isset.easyMissionId) {
        field.Name = "easyMissionId";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EasyMissionId);
        oprot.WriteFieldEnd();
      }
      if (__isset.normalMissionId) {
        field.Name = "normalMissionId";
        field.Type = TType.I32;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NormalMissionId);
        oprot.WriteFieldEnd();
      }
      if (__isset.hardMissionId) {
        field.Name = "hardMissionId";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HardMissionId);
        oprot.WriteFieldEnd();
      }
      if (__isset.bonusCharacterGroup) {
        field.Name = "bonusCharacterGroup";
        field.Type = TType.I32;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BonusCharacterGroup);
        oprot.WriteFieldEnd();
      }
      if (__isset.bonusCharacterMultiplier) {
        field.Name = "bonusCharacterMultiplier";
        field.Type = TType.Double;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(BonusCharacterMultiplier);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the loop in Read, so it must follow the last field even when
      // no field was written.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints all sixteen values in field order regardless of flags. Unset integers show as 0, and
    /// null strings append nothing, giving text such as "EventName: ,Title: ".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EventMaster(");
      __sb.Append("EventId: ");
      __sb.Append(EventId);
      __sb.Append(",EventName: ");
      __sb.Append(EventName);
      __sb.Append(",Title: ");
      __sb.Append(Title);
      __sb.Append(",Description: ");
      __sb.Append(Description);
      __sb.Append(",TextOnHome: ");
      __sb.Append(TextOnHome);
      __sb.Append(",EventAsset: ");
      __sb.Append(EventAsset);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(",Url: ");
      __sb.Append(Url);
      __sb.Append(",StartDate: ");
      __sb.Append(StartDate);
      __sb.Append(",EndDate: ");
      __sb.Append(EndDate);
      __sb.Append(",MapId: ");
      __sb.Append(MapId);
      __sb.Append(",EasyMissionId: ");
      __sb.Append(EasyMissionId);
      __sb.Append(",NormalMissionId: ");
      __sb.Append(NormalMissionId);
      __sb.Append(",HardMissionId: ");
      __sb.Append(HardMissionId);
      __sb.Append(",BonusCharacterGroup: ");
      __sb.Append(BonusCharacterGroup);
      __sb.Append(",BonusCharacterMultiplier: ");
      // Append(double) formats with the current culture, so the decimal separator in this text can
      // differ between machines.
      __sb.Append(BonusCharacterMultiplier);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
