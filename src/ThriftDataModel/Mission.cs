/*
 * Holds one mission record as a Thrift struct of 22 optional fields and moves it to and from any
 * TProtocol. Each property setter raises a matching flag in __isset. Write sends only flagged
 * fields, and the three string fields must also be non-null; fields go out in ascending ID order.
 * Read fills the properties through those same setters, so every field it decodes becomes flagged
 * and can be written back out. Field IDs 1 to 22 and their wire types are the contract with the
 * peer on the other end of the protocol, so both sides must agree on them. ToString prints every
 * value whether flagged or not.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  /// <summary>
  /// Marked serializable together with its nested Isset struct, so a .NET serializer copies the
  /// presence flags along with the values.
  /// </summary>
  [Serializable]
  public class Mission : TAbstractBase, TBase
  {
    /// <summary>
    /// Backing store for field 1; Read and outside callers go through the property, so the value
    /// and its flag change together.
    /// </summary>
    private int _missionId;
    /// <summary>
    /// Sent as field 1 with type I32. Assigning any value, even 0, flags it, so Write will send it.
    /// </summary>
    public int MissionId
    {
      get
      {
        return _missionId;
      }
      set
      {
        // Every setter in this class flags first and then stores, with no validation or range
        // check on the value.
        __isset.missionId = true;
        this._missionId = value;
      }
    }

    private string _missionName;
    /// <summary>
    /// Field 2, type String. Assigning null still flags it, but Write also checks for null, so the
    /// peer sees the field as absent.
    /// </summary>
    public string MissionName
    {
      get
      {
        return _missionName;
      }
      set
      {
        __isset.missionName = true;
        this._missionName = value;
      }
    }

    /// <summary>
    /// Field 3, type I32; left at 0 and unflagged until assigned or read.
    /// </summary>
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
    /// Field 4, carried as a Double. Read accepts field 4 only when its wire type is Double, so a
    /// peer that sends it as an integer has it skipped and PosX keeps its old value.
    /// </summary>
    private double _posX;
    public double PosX
    {
      get
      {
        return _posX;
      }
      set
      {
        __isset.posX = true;
        this._posX = value;
      }
    }

    /// <summary>
    /// Field 5, handled like PosX: Double on the wire, skipped on a type mismatch.
    /// </summary>
    private double _posY;
    public double PosY
    {
      get
      {
        return _posY;
      }
      set
      {
        __isset.posY = true;
        this._posY = value;
      }
    }

    /// <summary>
    /// Field 6, type I32; the class places no rule on its value.
    /// </summary>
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
    /// Field 7, type I32; zero and negative values are stored and sent as given.
    /// </summary>
    private int _energonReq;
    public int EnergonReq
    {
      get
      {
        return _energonReq;
      }
      set
      {
        __isset.energonReq = true;
        this._energonReq = value;
      }
    }

    /// <summary>
    /// ObjectiveId1 to ObjectiveId3 are fields 8, 9 and 10. Each has its own flag, so any subset of
    /// them can be present on the wire.
    /// </summary>
    private int _objectiveId1;
    public int ObjectiveId1
    {
      get
      {
        return _objectiveId1;
      }
      set
      {
        __isset.objectiveId1 = true;
        this._objectiveId1 = value;
      }
    }

    private int _objectiveId2;
    public int ObjectiveId2
    {
      get
      {
        return _objectiveId2;
      }
      set
      {
        __isset.objectiveId2 = true;
        this._objectiveId2 = value;
      }
    }

    private int _objectiveId3;
    public int ObjectiveId3
    {
      get
      {
        return _objectiveId3;
      }
      set
      {
        __isset.objectiveId3 = true;
        this._objectiveId3 = value;
      }
    }

    /// <summary>
    /// RewardId (field 11) and RewardCount (field 12) are flagged separately; setting one does not
    /// cause the other to be written.
    /// </summary>
    private int _rewardId;
    public int RewardId
    {
      get
      {
        return _rewardId;
      }
      set
      {
        __isset.rewardId = true;
        this._rewardId = value;
      }
    }

    private int _rewardCount;
    public int RewardCount
    {
      get
      {
        return _rewardCount;
      }
      set
      {
        __isset.rewardCount = true;
        this._rewardCount = value;
      }
    }

    /// <summary>
    /// Field 13, type Bool. An unflagged false and a flagged false read the same through the
    /// getter, but only the flagged one is written.
    /// </summary>
    private bool _isContributingToMapReward;
    public bool IsContributingToMapReward
    {
      get
      {
        return _isContributingToMapReward;
      }
      set
      {
        __isset.isContributingToMapReward = true;
        this._isContributingToMapReward = value;
      }
    }

    /// <summary>
    /// Field 14, type Bool, same presence rule as field 13.
    /// </summary>
    private bool _isSurvival;
    public bool IsSurvival
    {
      get
      {
        return _isSurvival;
      }
      set
      {
        __isset.isSurvival = true;
        this._isSurvival = value;
      }
    }

    /// <summary>
    /// Field 15, type Bool, same presence rule as field 13.
    /// </summary>
    private bool _isTutorial;
    public bool IsTutorial
    {
      get
      {
        return _isTutorial;
      }
      set
      {
        __isset.isTutorial = true;
        this._isTutorial = value;
      }
    }

    /// <summary>
    /// Field 16. The constructor presets it to -1 and flags it, so unlike most fields it is sent
    /// even when no caller assigns it.
    /// </summary>
    private int _characterGroupId;
    public int CharacterGroupId
    {
      get
      {
        return _characterGroupId;
      }
      set
      {
        __isset.characterGroupId = true;
        this._characterGroupId = value;
      }
    }

    /// <summary>
    /// Field 17, preset to -1 and flagged by the constructor in the same way as CharacterGroupId.
    /// </summary>
    private int _affinityId;
    public int AffinityId
    {
      get
      {
        return _affinityId;
      }
      set
      {
        __isset.affinityId = true;
        this._affinityId = value;
      }
    }

    /// <summary>
    /// Field 18, type I32; 0 and unflagged by default.
    /// </summary>
    private int _pointId;
    public int PointId
    {
      get
      {
        return _pointId;
      }
      set
      {
        __isset.pointId = true;
        this._pointId = value;
      }
    }

    /// <summary>
    /// Field 19, type I32; 0 and unflagged by default.
    /// </summary>
    private int _failMissionOfferId;
    public int FailMissionOfferId
    {
      get
      {
        return _failMissionOfferId;
      }
      set
      {
        __isset.failMissionOfferId = true;
        this._failMissionOfferId = value;
      }
    }

    /// <summary>
    /// Field 20, kept as raw text; nothing in this class parses or checks a date format. A null
    /// value is flagged but not written.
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

    /// <summary>
    /// Field 21, same handling as StartDate: free text, dropped from Write when null.
    /// </summary>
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

    /// <summary>
    /// Field 22, the highest ID here, so when flagged it is the last field written before the stop
    /// marker.
    /// </summary>
    private bool _isBoss;
    public bool IsBoss
    {
      get
      {
        return _isBoss;
      }
      set
      {
        __isset.isBoss = true;
        this._isBoss = value;
      }
    }


    /// <summary>
    /// Public and mutable. A caller can clear a flag to keep a field out of Write without changing
    /// its value. Isset is a struct, so copying __isset copies the flags rather than sharing them.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool missionId;
      public bool missionName;
      public bool mapId;
      public bool posX;
      public bool posY;
      public bool unlockedBy;
      public bool energonReq;
      public bool objectiveId1;
      public bool objectiveId2;
      public bool objectiveId3;
      public bool rewardId;
      public bool rewardCount;
      public bool isContributingToMapReward;
      public bool isSurvival;
      public bool isTutorial;
      public bool characterGroupId;
      public bool affinityId;
      public bool pointId;
      public bool failMissionOfferId;
      public bool startDate;
      public bool endDate;
      public bool isBoss;
    }

    /// <summary>
    /// Presets two fields to -1 and flags both. Example: new Mission() written at once produces
    /// only field 16 = -1 and field 17 = -1, then the stop marker; every other field is absent.
    /// </summary>
    public Mission() {
      this._characterGroupId = -1;
      this.__isset.characterGroupId = true;
      this._affinityId = -1;
      this.__isset.affinityId = true;
    }

    /// <summary>
    /// Decodes one struct from iprot into this instance. It loops over fields until the Stop marker
    /// and reads a known ID only if its wire type matches; otherwise the value is skipped and that
    /// property and its flag stay as they were. Fields missing from the stream are not reset, so
    /// reading into a reused object keeps its earlier values. A repeated ID overwrites the property
    /// with the last value read.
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
        // Matching uses the numeric ID only; the field name in the TField is not consulted.
        switch (field.ID)
        {
          case 1:
            // A field 1 with any wire type other than I32 is skipped, not converted, so MissionId
            // and its flag are left unchanged.
            if (field.Type == TType.I32) {
              MissionId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              MissionName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              MapId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Double) {
              PosX = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Double) {
              PosY = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              UnlockedBy = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              EnergonReq = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              ObjectiveId1 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              ObjectiveId2 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              ObjectiveId3 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              RewardId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              RewardCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Bool) {
              IsContributingToMapReward = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Bool) {
              IsSurvival = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.Bool) {
              IsTutorial = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I32) {
              CharacterGroupId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              AffinityId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              PointId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              FailMissionOfferId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.String) {
              StartDate = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.String) {
              EndDate = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.Bool) {
              IsBoss = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs outside 1 to 22 are skipped whole, so the remaining fields of the struct can still
          // be read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, including skipped ones, so the protocol's field framing stays
        // balanced.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Encodes this instance to oprot as struct "Mission": flagged fields in ID order 1 to 22, then
    /// the stop marker and the struct end. Unflagged fields are left out entirely rather than sent
    /// as defaults.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Mission");
      oprot.WriteStructBegin(struc);
      // This single TField is reused. Each branch overwrites Name, Type and ID before
      // WriteFieldBegin, so a new branch must set all three.
      TField field = new TField();
      if (__isset.missionId) {
        field.Name = "missionId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MissionId);
        oprot.WriteFieldEnd();
      }
      // String fields need both the flag and a non-null value; WriteString is never handed null
      // here.
      if (MissionName != null && __isset.missionName) {
        field.Name = "missionName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MissionName);
        oprot.WriteFieldEnd();
      }
      if (__isset.mapId) {
        field.Name = "mapId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MapId);
        oprot.WriteFieldEnd();
      }
      if (__isset.posX) {
        field.Name = "posX";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(PosX);
        oprot.WriteFieldEnd();
      }
      if (__isset.posY) {
        field.Name = "posY";
        field.Type = TType.Double;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(PosY);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockedBy) {
        field.Name = "unlockedBy";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockedBy);
        oprot.WriteFieldEnd();
      }
      if (__isset.energonReq) {
        field.Name = "energonReq";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnergonReq);
        oprot.WriteFieldEnd();
      }
      if (__isset.objectiveId1) {
        field.Name = "objectiveId1";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ObjectiveId1);
        oprot.WriteFieldEnd();
      }
      if (__isset.objectiveId2) {
        field.Name = "objectiveId2";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ObjectiveId2);
        oprot.WriteFieldEnd();
      }
      if (__isset.objectiveId3) {
        field.Name = "objectiveId3";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ObjectiveId3);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardId) {
        field.Name = "rewardId";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardId);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardCount) {
        field.Name = "rewardCount";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.isContributingToMapReward) {
        field.Name = "isContributingToMapReward";
        field.Type = TType.Bool;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsContributingToMapReward);
        oprot.WriteFieldEnd();
      }
      if (__isset.isSurvival) {
        field.Name = "isSurvival";
        field.Type = TType.Bool;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsSurvival);
        oprot.WriteFieldEnd();
      }
      if (__isset.isTutorial) {
        field.Name = "isTutorial";
        field.Type = TType.Bool;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsTutorial);
        oprot.WriteFieldEnd();
      }
      // Because of the constructor default, this branch runs for a fresh instance and sends -1.
      if (__isset.characterGroupId) {
        field.Name = "characterGroupId";
        field.Type = TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CharacterGroupId);
        oprot.WriteFieldEnd();
      }
      if (__isset.affinityId) {
        field.Name = "affinityId";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AffinityId);
        oprot.WriteFieldEnd();
      }
      if (__isset.pointId) {
        field.Name = "pointId";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PointId);
        oprot.WriteFieldEnd();
      }
      if (__isset.failMissionOfferId) {
        field.Name = "failMissionOfferId";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FailMissionOfferId);
        oprot.WriteFieldEnd();
      }
      // StartDate and EndDate follow the same null-and-flag rule as MissionName.
      if (StartDate != null && __isset.startDate) {
        field.Name = "startDate";
        field.Type = TType.String;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StartDate);
        oprot.WriteFieldEnd();
      }
      if (EndDate != null && __isset.endDate) {
        field.Name = "endDate";
        field.Type = TType.String;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EndDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.isBoss) {
        field.Name = "isBoss";
        field.Type = TType.Bool;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsBoss);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the reader's field loop, as in Read above; without it the reader
      // would keep consuming following bytes as fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists all 22 values regardless of their flags, so unset fields show their defaults (0,
    /// False) and a null string appears as nothing after its label. Doubles go through
    /// StringBuilder.Append, which formats them with the current culture, so the text cannot be
    /// relied on to parse back into a Mission.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Mission(");
      __sb.Append("MissionId: ");
      __sb.Append(MissionId);
      __sb.Append(",MissionName: ");
      __sb.Append(MissionName);
      __sb.Append(",MapId: ");
      __sb.Append(MapId);
      __sb.Append(",PosX: ");
      __sb.Append(PosX);
      __sb.Append(",PosY: ");
      __sb.Append(PosY);
      __sb.Append(",UnlockedBy: ");
      __sb.Append(UnlockedBy);
      __sb.Append(",EnergonReq: ");
      __sb.Append(EnergonReq);
      __sb.Append(",ObjectiveId1: ");
      __sb.Append(ObjectiveId1);
      __sb.Append(",ObjectiveId2: ");
      __sb.Append(ObjectiveId2);
      __sb.Append(",ObjectiveId3: ");
      __sb.Append(ObjectiveId3);
      __sb.Append(",RewardId: ");
      __sb.Append(RewardId);
      __sb.Append(",RewardCount: ");
      __sb.Append(RewardCount);
      __sb.Append(",IsContributingToMapReward: ");
      __sb.Append(IsContributingToMapReward);
      __sb.Append(",IsSurvival: ");
      __sb.Append(IsSurvival);
      __sb.Append(",IsTutorial: ");
      __sb.Append(IsTutorial);
      __sb.Append(",CharacterGroupId: ");
      __sb.Append(CharacterGroupId);
      __sb.Append(",AffinityId: ");
      __sb.Append(AffinityId);
      __sb.Append(",PointId: ");
      __sb.Append(PointId);
      __sb.Append(",FailMissionOfferId: ");
      __sb.Append(FailMissionOfferId);
      __sb.Append(",StartDate: ");
      __sb.Append(StartDate);
      __sb.Append(",EndDate: ");
      __sb.Append(EndDate);
      __sb.Append(",IsBoss: ");
      __sb.Append(IsBoss);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
