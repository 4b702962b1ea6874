/*
 * Carries a list of enemy waves and moves it to and from a Thrift protocol. Assigning EnemyWaves
 * raises the matching __isset flag. Write emits field 1 only when that flag is up and the list is
 * non-null, and hands each EnemyWave to its own Write. Read walks field headers until a Stop
 * marker and rebuilds the list from the element count in the list header. It skips any field whose
 * ID or wire type it does not expect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol.Mission
{
  [Serializable]
  public class MissionStartResponse : TAbstractBase, TBase
  {
    private List<EnemyWave> _enemyWaves;
    
    [Serializable]
    public struct Isset {
      public bool enemyWaves;
    }
    
    /// <summary>
    /// Only the property setter sets this flag, and Read never clears it, so a reused instance
    /// keeps its earlier flag and list when field 1 is absent from the input.
    /// </summary>
    public Isset __isset;

    public MissionStartResponse() {
    }

    public List<EnemyWave> EnemyWaves {
      get {
        return _enemyWaves;
      }
      set {
        __isset.enemyWaves = true;
        this._enemyWaves = value;
      }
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
            if (field.Type == TType.List) {
              {
                // The new list is assigned through the property before any element is read. An
                // empty list on the wire therefore still yields an empty, flagged list rather than
                // null.
                EnemyWaves = new List<EnemyWave>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  EnemyWave _elem2 = new EnemyWave();
                  _elem2.Read(iprot);
                  EnemyWaves.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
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
      TStruct struc = new TStruct("MissionStartResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (EnemyWaves != null && __isset.enemyWaves) {
        field.Name = "enemyWaves";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, EnemyWaves.Count));
          foreach (EnemyWave _iter3 in EnemyWaves)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MissionStartResponse(");
      __sb.Append("EnemyWaves: ");
      // Append on a List prints the list's type name, not the waves it holds.
      __sb.Append(EnemyWaves);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
