/*
 * Describes a group of Enemy records plus two integer fields and moves it across a Thrift
 * protocol. The list is field 3, written as a list of structs: each element serializes itself
 * through Enemy.Write and is rebuilt with Enemy.Read. The nested objects therefore follow their
 * own presence rules. All three fields are optional and governed by __isset flags that the setters
 * raise.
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
  public class EnemyWave : TAbstractBase, TBase
  {
    private int _spawnTime;
    private int _groupPower;
    private List<Enemy> _enemies;
    
    [Serializable]
    public struct Isset {
      public bool spawnTime;
      public bool groupPower;
      public bool enemies;
    }
    
    public Isset __isset;

    public EnemyWave() {
    }

    public int SpawnTime {
      get {
        return _spawnTime;
      }
      set {
        __isset.spawnTime = true;
        this._spawnTime = value;
      }
    }

    public int GroupPower {
      get {
        return _groupPower;
      }
      set {
        __isset.groupPower = true;
        this._groupPower = value;
      }
    }

    /// <summary>
    /// The setter stores the reference it is given, so later changes to that list show up in the
    /// next Write.
    /// </summary>
    public List<Enemy> Enemies {
      get {
        return _enemies;
      }
      set {
        __isset.enemies = true;
        this._enemies = value;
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
            if (field.Type == TType.I32) {
              SpawnTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              GroupPower = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // A fresh list replaces any earlier one each time field 3 arrives, so elements are
            // never appended to a previous read's list.
            if (field.Type == TType.List) {
              {
                Enemies = new List<Enemy>();
                // The count in the list header drives the loop. A count of 0 yields an empty,
                // non-null list, which Write sends back as an empty list.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  Enemy _elem2 = new Enemy();
                  _elem2.Read(iprot);
                  Enemies.Add(_elem2);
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
      TStruct struc = new TStruct("EnemyWave");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.spawnTime) {
        field.Name = "spawnTime";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SpawnTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.groupPower) {
        field.Name = "groupPower";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GroupPower);
        oprot.WriteFieldEnd();
      }
      // Both checks are needed: assigning null raises the flag, yet a null list cannot be counted
      // or enumerated.
      if (Enemies != null && __isset.enemies) {
        field.Name = "enemies";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The header declares element type Struct and the current Count before any element is
          // written. For example, three enemies produce a header of 3 followed by three nested
          // structs.
          oprot.WriteListBegin(new TList(TType.Struct, Enemies.Count));
          foreach (Enemy _iter3 in Enemies)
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
      StringBuilder __sb = new StringBuilder("EnemyWave(");
      __sb.Append("SpawnTime: ");
      __sb.Append(SpawnTime);
      __sb.Append(",GroupPower: ");
      __sb.Append(GroupPower);
      __sb.Append(",Enemies: ");
      __sb.Append(Enemies);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
