/*
 * Describes a score range with a floating-point modifier and round-trips it through Thrift. All
 * three fields are value types, so Write depends only on the __isset flags the setters raise and
 * makes no null checks. Read sets fields through the same setters. After decoding, the flags tell
 * which of minScore, maxScore and scoreModifier the stream contained.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class ScoreToPoints : TAbstractBase, TBase
  {
    private int _minScore;
    public int MinScore
    {
      get
      {
        return _minScore;
      }
      set
      {
        __isset.minScore = true;
        this._minScore = value;
      }
    }

    private int _maxScore;
    public int MaxScore
    {
      get
      {
        return _maxScore;
      }
      set
      {
        __isset.maxScore = true;
        this._maxScore = value;
      }
    }

    private double _scoreModifier;
    public double ScoreModifier
    {
      get
      {
        return _scoreModifier;
      }
      set
      {
        __isset.scoreModifier = true;
        this._scoreModifier = value;
      }
    }


    /// <summary>
    /// Without a flag, a value-typed field defaults to 0 and cannot be told apart from an explicit
    /// 0; this struct is the only way to tell them apart.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool minScore;
      public bool maxScore;
      public bool scoreModifier;
    }

    public ScoreToPoints() {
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
            if (field.Type == TType.I32) {
              MinScore = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MaxScore = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // ScoreModifier accepts only the Double wire type; an integer sent under ID 3 is
            // skipped and the modifier keeps its earlier value.
            if (field.Type == TType.Double) {
              ScoreModifier = iprot.ReadDouble();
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
      TStruct struc = new TStruct("ScoreToPoints");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Setting MinScore to 0 still raises its flag, so the zero goes on the wire; a MinScore that
      // was never set is omitted.
      if (__isset.minScore) {
        field.Name = "minScore";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MinScore);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxScore) {
        field.Name = "maxScore";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxScore);
        oprot.WriteFieldEnd();
      }
      if (__isset.scoreModifier) {
        field.Name = "scoreModifier";
        field.Type = TType.Double;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ScoreModifier);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// ScoreModifier is appended with StringBuilder's double formatting, which follows the current
    /// culture, so 1.5 may print as "1,5".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ScoreToPoints(");
      __sb.Append("MinScore: ");
      __sb.Append(MinScore);
      __sb.Append(",MaxScore: ");
      __sb.Append(MaxScore);
      __sb.Append(",ScoreModifier: ");
      __sb.Append(ScoreModifier);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
