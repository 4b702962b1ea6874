/*
 * Represents a request with one required integer and one optional nested PlayerMissionStats,
 * serialized over a Thrift protocol. MissionId has no presence flag: Write always emits it, and
 * Read throws INVALID_DATA if it never arrived. PlayerStats is written only when its flag is set
 * and the object is non-null. The nested encoding is delegated to PlayerMissionStats.Read and
 * Write.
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
  public class MissionFinishRequest : TAbstractBase, TBase
  {
    private PlayerMissionStats _playerStats;
    
    [Serializable]
    public struct Isset {
      public bool playerStats;
    }
    
    public Isset __isset;

    public MissionFinishRequest() {
    }

    /// <summary>
    /// Sets only the required field; PlayerStats remains unset and null.
    /// </summary>
    public MissionFinishRequest(int missionId) : this() {
      this.MissionId = missionId;
    }

    public int MissionId { get; set; }

    public PlayerMissionStats PlayerStats {
      get {
        return _playerStats;
      }
      set {
        __isset.playerStats = true;
        this._playerStats = value;
      }
    }

    public void Read (TProtocol iprot)
    {
      bool isset_missionId = false;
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
            if (field.Type == TType.I32) {
              MissionId = iprot.ReadI32();
              isset_missionId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // A new PlayerMissionStats is created and assigned before reading, which raises the
            // presence flag even before its contents are decoded.
            if (field.Type == TType.Struct) {
              PlayerStats = new PlayerMissionStats();
              PlayerStats.Read(iprot);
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
      // A missing or wrongly typed field 1 leaves this false. The check runs only after the whole
      // struct has been consumed.
      if (!isset_missionId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MissionFinishRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "missionId";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      // Written unconditionally, so an object built with the empty constructor sends MissionId 0.
      oprot.WriteI32(MissionId);
      oprot.WriteFieldEnd();
      if (PlayerStats != null && __isset.playerStats) {
        field.Name = "playerStats";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        PlayerStats.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MissionFinishRequest(");
      __sb.Append("MissionId: ");
      __sb.Append(MissionId);
      __sb.Append(",PlayerStats: ");
      // Null nested objects print as <null> instead of having ToString called on them.
      __sb.Append(PlayerStats== null ? "<null>" : PlayerStats.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
