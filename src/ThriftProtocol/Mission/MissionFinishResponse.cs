/*
 * Carries the outcome of finishing a mission across a Thrift protocol: two booleans, four integer
 * counters, two double multipliers, three ObjectiveReward structs and a UserProfile struct, all
 * optional. Each property setter raises its own flag in __isset, Read assigns through those
 * setters by field ID, and Write emits only flagged fields. The four struct fields also need a
 * non-null value to be written. The three reward fields share one type but sit under distinct IDs
 * 9, 10 and 11. Nested objects encode and decode themselves through their own Read and Write.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Mission
{
  [Serializable]
  public class MissionFinishResponse : TAbstractBase, TBase
  {
    private bool _missionSuccess;
    private int _xpGained;
    private int _softCurrencyGained;
    private bool _levelUp;
    private double _combinedXpMultiplier;
    private double _combinedSoftCurrencyMultiplier;
    private int _earnedEventPoints;
    private int _totalEventPoints;
    private ObjectiveReward _objectiveReward;
    private ObjectiveReward _missionReward;
    private ObjectiveReward _mapReward;
    private UserProfile _userProfile;
    
    /// <summary>
    /// Twelve flags match the twelve fields. They default to false, so a newly constructed response
    /// writes only the stop marker.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool missionSuccess;
      public bool xpGained;
      public bool softCurrencyGained;
      public bool levelUp;
      public bool combinedXpMultiplier;
      public bool combinedSoftCurrencyMultiplier;
      public bool earnedEventPoints;
      public bool totalEventPoints;
      public bool objectiveReward;
      public bool missionReward;
      public bool mapReward;
      public bool userProfile;
    }
    
    public Isset __isset;

    public MissionFinishResponse() {
    }

    /// <summary>
    /// Because presence is tracked by the flag, false here can mean either an explicit false or a
    /// value never set. Check __isset.missionSuccess to tell them apart.
    /// </summary>
    public bool MissionSuccess {
      get {
        return _missionSuccess;
      }
      set {
        __isset.missionSuccess = true;
        this._missionSuccess = value;
      }
    }

    /// <summary>
    /// Int fields read 0 before assignment; the setter records presence, so a genuine gain of 0 is
    /// still written.
    /// </summary>
    public int XpGained {
      get {
        return _xpGained;
      }
      set {
        __isset.xpGained = true;
        this._xpGained = value;
      }
    }

    public int SoftCurrencyGained {
      get {
        return _softCurrencyGained;
      }
      set {
        __isset.softCurrencyGained = true;
        this._softCurrencyGained = value;
      }
    }

    public bool LevelUp {
      get {
        return _levelUp;
      }
      set {
        __isset.levelUp = true;
        this._levelUp = value;
      }
    }

    /// <summary>
    /// Read accepts this field only with wire type Double. If it arrives with an integer type, the
    /// value is skipped and the flag stays false.
    /// </summary>
    public double CombinedXpMultiplier {
      get {
        return _combinedXpMultiplier;
      }
      set {
        __isset.combinedXpMultiplier = true;
        this._combinedXpMultiplier = value;
      }
    }

    public double CombinedSoftCurrencyMultiplier {
      get {
        return _combinedSoftCurrencyMultiplier;
      }
      set {
        __isset.combinedSoftCurrencyMultiplier = true;
        this._combinedSoftCurrencyMultiplier = value;
      }
    }

    public int EarnedEventPoints {
      get {
        return _earnedEventPoints;
      }
      set {
        __isset.earnedEventPoints = true;
        this._earnedEventPoints = value;
      }
    }

    public int TotalEventPoints {
      get {
        return _totalEventPoints;
      }
      set {
        __isset.totalEventPoints = true;
        this._totalEventPoints = value;
      }
    }

    public ObjectiveReward ObjectiveReward {
      get {
        return _objectiveReward;
      }
      set {
        __isset.objectiveReward = true;
        this._objectiveReward = value;
      }
    }

    public ObjectiveReward MissionReward {
      get {
        return _missionReward;
      }
      set {
        __isset.missionReward = true;
        this._missionReward = value;
      }
    }

    public ObjectiveReward MapReward {
      get {
        return _mapReward;
      }
      set {
        __isset.mapReward = true;
        this._mapReward = value;
      }
    }

    public UserProfile UserProfile {
      get {
        return _userProfile;
      }
      set {
        __isset.userProfile = true;
        this._userProfile = value;
      }
    }

    /// <summary>
    /// Read does not clear fields first, so on a reused instance any field the stream lacks keeps
    /// its old value and flag. Fields may arrive in any order, since each header names its ID.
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
            // Each case checks the wire type before reading. On a mismatch the value is skipped
            // with TProtocolUtil.Skip, keeping the stream positioned on the next field header.
            if (field.Type == TType.Bool) {
              MissionSuccess = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              XpGained = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              SoftCurrencyGained = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Bool) {
              LevelUp = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Double) {
              CombinedXpMultiplier = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Double) {
              CombinedSoftCurrencyMultiplier = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              EarnedEventPoints = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              TotalEventPoints = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Struct) {
              // A new instance is assigned through the setter first, raising the flag, and is then
              // filled in place by its own Read.
              ObjectiveReward = new ObjectiveReward();
              ObjectiveReward.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Struct) {
              // This field has the same type as field 9 but a separate slot. The type check cannot
              // tell IDs 9, 10 and 11 apart, so only the ID decides which property a reward lands
              // in.
              MissionReward = new ObjectiveReward();
              MissionReward.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Struct) {
              MapReward = new ObjectiveReward();
              MapReward.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Struct) {
              UserProfile = new UserProfile();
              UserProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs, for example a field 13, are skipped whole, including any nested structs
          // or lists.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      // The field IDs set below are what Read matches on; names play no part in the switch.
      TStruct struc = new TStruct("MissionFinishResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Example: a response with only MissionSuccess = true and XpGained = 120 writes fields 1 and
      // 2, then the stop marker. The other ten fields are absent, not zero.
      if (__isset.missionSuccess) {
        field.Name = "missionSuccess";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(MissionSuccess);
        oprot.WriteFieldEnd();
      }
      if (__isset.xpGained) {
        field.Name = "xpGained";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(XpGained);
        oprot.WriteFieldEnd();
      }
      if (__isset.softCurrencyGained) {
        field.Name = "softCurrencyGained";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SoftCurrencyGained);
        oprot.WriteFieldEnd();
      }
      // Bools are written only when flagged, so a reader cannot tell an unsent LevelUp from false
      // except through __isset.
      if (__isset.levelUp) {
        field.Name = "levelUp";
        field.Type = TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(LevelUp);
        oprot.WriteFieldEnd();
      }
      if (__isset.combinedXpMultiplier) {
        field.Name = "combinedXpMultiplier";
        field.Type = TType.Double;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CombinedXpMultiplier);
        oprot.WriteFieldEnd();
      }
      if (__isset.combinedSoftCurrencyMultiplier) {
        field.Name = "combinedSoftCurrencyMultiplier";
        field.Type = TType.Double;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CombinedSoftCurrencyMultiplier);
        oprot.WriteFieldEnd();
      }
      if (__isset.earnedEventPoints) {
        field.Name = "earnedEventPoints";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EarnedEventPoints);
        oprot.WriteFieldEnd();
      }
      // EarnedEventPoints and TotalEventPoints are independent fields; nothing here derives or
      // checks one from the other.
      if (__isset.totalEventPoints) {
        field.Name = "totalEventPoints";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TotalEventPoints);
        oprot.WriteFieldEnd();
      }
      // Struct fields need both conditions: assigning null raises the flag, but a null object
      // cannot write itself, so it is left off.
      if (ObjectiveReward != null && __isset.objectiveReward) {
        field.Name = "objectiveReward";
        field.Type = TType.Struct;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        ObjectiveReward.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (MissionReward != null && __isset.missionReward) {
        field.Name = "missionReward";
        field.Type = TType.Struct;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        MissionReward.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (MapReward != null && __isset.mapReward) {
        field.Name = "mapReward";
        field.Type = TType.Struct;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        MapReward.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The nested profile encodes its own contents between this field's begin and end calls.
      if (UserProfile != null && __isset.userProfile) {
        field.Name = "userProfile";
        field.Type = TType.Struct;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        UserProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the Read loop on the receiving side; without it the reader
      // would run into whatever bytes follow.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Value fields print their current value even when unset, so absent fields show as 0, false or
    /// 0.0. Struct fields print &lt;null&gt; when unassigned.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MissionFinishResponse(");
      __sb.Append("MissionSuccess: ");
      __sb.Append(MissionSuccess);
      __sb.Append(",XpGained: ");
      __sb.Append(XpGained);
      __sb.Append(",SoftCurrencyGained: ");
      __sb.Append(SoftCurrencyGained);
      __sb.Append(",LevelUp: ");
      __sb.Append(LevelUp);
      __sb.Append(",CombinedXpMultiplier: ");
      __sb.Append(CombinedXpMultiplier);
      __sb.Append(",CombinedSoftCurrencyMultiplier: ");
      __sb.Append(CombinedSoftCurrencyMultiplier);
      __sb.Append(",EarnedEventPoints: ");
      __sb.Append(EarnedEventPoints);
      __sb.Append(",TotalEventPoints: ");
      __sb.Append(TotalEventPoints);
      __sb.Append(",ObjectiveReward: ");
      __sb.Append(ObjectiveReward== null ? "<null>" : ObjectiveReward.ToString());
      __sb.Append(",MissionReward: ");
      __sb.Append(MissionReward== null ? "<null>" : MissionReward.ToString());
      __sb.Append(",MapReward: ");
      __sb.Append(MapReward== null ? "<null>" : MapReward.ToString());
      __sb.Append(",UserProfile: ");
      __sb.Append(UserProfile== null ? "<null>" : UserProfile.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
