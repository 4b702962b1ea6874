/*
 * Carries a mission's identifier and star count, plus an optional finish time and high score, and
 * converts them to and from a Thrift protocol stream. MissionId and Stars are plain properties
 * that Write always emits and Read requires. FinishedAt and HighScore set flags in __isset when
 * assigned, and Write emits them only when flagged. Read assigns through the same setters, so a
 * decoded instance re-encodes the same optional fields it received.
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
  public class MissionState : TAbstractBase, TBase
  {
    private long _finishedAt;
    private int _highScore;
    
    [Serializable]
    public struct Isset {
      public bool finishedAt;
      public bool highScore;
    }
    
    /// <summary>
    /// Both flags start false and are only ever turned on, so a FinishedAt or HighScore of 0 is
    /// still written once it has been assigned.
    /// </summary>
    public Isset __isset;

    public MissionState() {
    }

    public MissionState(int missionId, int stars) : this() {
      this.MissionId = missionId;
      this.Stars = stars;
    }

    public int MissionId { get; set; }

    public int Stars { get; set; }

    public long FinishedAt {
      get {
        return _finishedAt;
      }
      set {
        __isset.finishedAt = true;
        this._finishedAt = value;
      }
    }

    public int HighScore {
      get {
        return _highScore;
      }
      set {
        __isset.highScore = true;
        this._highScore = value;
      }
    }

    /// <summary>
    /// Loops over fields until Stop, matching by ID; a known ID with the wrong wire type, or an
    /// unknown ID, is skipped. If ID 1 or 2 never arrived as an I32, the method throws
    /// TProtocolException with INVALID_DATA after consuming the struct.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      bool isset_missionId = false;
      bool isset_stars = false;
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
            if (field.Type == TType.I32) {
              Stars = iprot.ReadI32();
              isset_stars = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // FinishedAt travels as a 64-bit integer; an I32 sent under ID 3 is skipped rather
            // than widened.
            if (field.Type == TType.I64) {
              FinishedAt = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              HighScore = iprot.ReadI32();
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
      if (!isset_missionId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_stars)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MissionState");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "missionId";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(MissionId);
      oprot.WriteFieldEnd();
      field.Name = "stars";
      field.Type = TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Stars);
      oprot.WriteFieldEnd();
      // Optional fields follow the required ones in ID order, so an instance with only HighScore
      // assigned writes IDs 1, 2 and 4.
      if (__isset.finishedAt) {
        field.Name = "finishedAt";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(FinishedAt);
        oprot.WriteFieldEnd();
      }
      if (__isset.highScore) {
        field.Name = "highScore";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HighScore);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MissionState(");
      __sb.Append("MissionId: ");
      __sb.Append(MissionId);
      __sb.Append(",Stars: ");
      __sb.Append(Stars);
      __sb.Append(",FinishedAt: ");
      __sb.Append(FinishedAt);
      __sb.Append(",HighScore: ");
      __sb.Append(HighScore);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
