/*
 * Bundles one nested SimpleTypes with three lists, three sets and six maps of SimpleTypes, and
 * serializes them as Thrift fields 1 to 13. Each property setter stores a reference and raises its
 * __isset flag. Write emits a field only when that flag is up and the reference is non-null,
 * delegating each element to SimpleTypes.Write. Read loops over field headers until Stop, builds a
 * fresh collection for each container it meets and fills it with newly read SimpleTypes instances;
 * mismatched or unknown fields are skipped. Maps use string keys for fields 8 to 10 and i32 keys
 * for 11 to 13.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftProtocol
{
  [Serializable]
  public class ThriftTestRequest : TAbstractBase, TBase
  {
    /// <summary>
    /// The setters keep the caller's object, so changes made to a list after assigning it show up
    /// in the next Write.
    /// </summary>
    private SimpleTypes _aggregated;
    private List<SimpleTypes> _listEmpty;
    private List<SimpleTypes> _listOfOne;
    private List<SimpleTypes> _listOfFive;
    private THashSet<SimpleTypes> _setEmpty;
    private THashSet<SimpleTypes> _setOfOne;
    private THashSet<SimpleTypes> _setOfFive;
    /// <summary>
    /// Keys for fields 8 to 10 are strings sent with WriteString. Dictionary rejects a null key, so
    /// a null string cannot be stored as a key.
    /// </summary>
    private Dictionary<string, SimpleTypes> _mapStringEmpty;
    private Dictionary<string, SimpleTypes> _mapStringOfOne;
    private Dictionary<string, SimpleTypes> _mapStringOfFive;
    /// <summary>
    /// Keys for fields 11 to 13 are 32-bit ints sent with WriteI32.
    /// </summary>
    private Dictionary<int, SimpleTypes> _mapi32Empty;
    private Dictionary<int, SimpleTypes> _mapi32OfOne;
    private Dictionary<int, SimpleTypes> _mapi32OfFive;
    
    [Serializable]
    public struct Isset {
      public bool aggregated;
      public bool listEmpty;
      public bool listOfOne;
      public bool listOfFive;
      public bool setEmpty;
      public bool setOfOne;
      public bool setOfFive;
      public bool mapStringEmpty;
      public bool mapStringOfOne;
      public bool mapStringOfFive;
      public bool mapi32Empty;
      public bool mapi32OfOne;
      public bool mapi32OfFive;
    }
    
    /// <summary>
    /// Flags rise only through the setters; neither Read nor Write lowers them.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// All references start null and all flags false, so Write on a fresh instance emits only the
    /// Stop marker.
    /// </summary>
    public ThriftTestRequest() {
    }

    /// <summary>
    /// Setting Aggregated to null raises the flag, but Write still omits field 1, so a reader sees
    /// it as absent.
    /// </summary>
    public SimpleTypes Aggregated {
      get {
        return _aggregated;
      }
      set {
        __isset.aggregated = true;
        this._aggregated = value;
      }
    }

    /// <summary>
    /// The three list properties differ only in field ID (2, 3, 4). Nothing checks that ListEmpty
    /// is empty or that ListOfFive holds five elements.
    /// </summary>
    public List<SimpleTypes> ListEmpty {
      get {
        return _listEmpty;
      }
      set {
        __isset.listEmpty = true;
        this._listEmpty = value;
      }
    }

    public List<SimpleTypes> ListOfOne {
      get {
        return _listOfOne;
      }
      set {
        __isset.listOfOne = true;
        this._listOfOne = value;
      }
    }

    public List<SimpleTypes> ListOfFive {
      get {
        return _listOfFive;
      }
      set {
        __isset.listOfFive = true;
        this._listOfFive = value;
      }
    }

    public THashSet<SimpleTypes> SetEmpty {
      get {
        return _setEmpty;
      }
      set {
        __isset.setEmpty = true;
        this._setEmpty = value;
      }
    }

    public THashSet<SimpleTypes> SetOfOne {
      get {
        return _setOfOne;
      }
      set {
        __isset.setOfOne = true;
        this._setOfOne = value;
      }
    }

    public THashSet<SimpleTypes> SetOfFive {
      get {
        return _setOfFive;
      }
      set {
        __isset.setOfFive = true;
        this._setOfFive = value;
      }
    }

    /// <summary>
    /// Assigning a dictionary raises the flag even if it is empty. An empty, flagged map is written
    /// as a zero-count map, not omitted.
    /// </summary>
    public Dictionary<string, SimpleTypes> MapStringEmpty {
      get {
        return _mapStringEmpty;
      }
      set {
        __isset.mapStringEmpty = true;
        this._mapStringEmpty = value;
      }
    }

    public Dictionary<string, SimpleTypes> MapStringOfOne {
      get {
        return _mapStringOfOne;
      }
      set {
        __isset.mapStringOfOne = true;
        this._mapStringOfOne = value;
      }
    }

    public Dictionary<string, SimpleTypes> MapStringOfFive {
      get {
        return _mapStringOfFive;
      }
      set {
        __isset.mapStringOfFive = true;
        this._mapStringOfFive = value;
      }
    }

    public Dictionary<int, SimpleTypes> Mapi32Empty {
      get {
        return _mapi32Empty;
      }
      set {
        __isset.mapi32Empty = true;
        this._mapi32Empty = value;
      }
    }

    public Dictionary<int, SimpleTypes> Mapi32OfOne {
      get {
        return _mapi32OfOne;
      }
      set {
        __isset.mapi32OfOne = true;
        this._mapi32OfOne = value;
      }
    }

    public Dictionary<int, SimpleTypes> Mapi32OfFive {
      get {
        return _mapi32OfFive;
      }
      set {
        __isset.mapi32OfFive = true;
        this._mapi32OfFive = value;
      }
    }

    /// <summary>
    /// Populates this instance in place. Containers present in the input are replaced wholesale,
    /// while absent ones keep their previous reference and flag.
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
            // A new SimpleTypes reads the nested struct's own header, fields and Stop, leaving the
            // stream at this struct's next field header.
            if (field.Type == TType.Struct) {
              Aggregated = new SimpleTypes();
              Aggregated.Read(iprot);
            } else { 
              // A field 1 of any other type, such as a List, is skipped, and Aggregated keeps its
              // old value.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // The list is created and assigned before any element is read, so a count of 0
                // yields an empty, flagged list instead of null.
                ListEmpty = new List<SimpleTypes>();
                TList _list0 = iprot.ReadListBegin();
                // The loop count comes from the list header, not from the property name: a header
                // count of 3 under ID 2 gives ListEmpty three elements.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  SimpleTypes _elem2 = new SimpleTypes();
                  _elem2.Read(iprot);
                  ListEmpty.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.List) {
              {
                ListOfOne = new List<SimpleTypes>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  SimpleTypes _elem5 = new SimpleTypes();
                  _elem5.Read(iprot);
                  ListOfOne.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                ListOfFive = new List<SimpleTypes>();
                TList _list6 = iprot.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  SimpleTypes _elem8 = new SimpleTypes();
                  _elem8.Read(iprot);
                  ListOfFive.Add(_elem8);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Set) {
              {
                SetEmpty = new THashSet<SimpleTypes>();
                TSet _set9 = iprot.ReadSetBegin();
                for( int _i10 = 0; _i10 < _set9.Count; ++_i10)
                {
                  SimpleTypes _elem11 = new SimpleTypes();
                  _elem11.Read(iprot);
                  // Each element is a new instance, so every element the header counts ends up in
                  // the set. For example, SetOfFive holds five entries after a header count of 5.
                  SetEmpty.Add(_elem11);
                }
                iprot.ReadSetEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Set) {
              {
                SetOfOne = new THashSet<SimpleTypes>();
                TSet _set12 = iprot.ReadSetBegin();
                for( int _i13 = 0; _i13 < _set12.Count; ++_i13)
                {
                  SimpleTypes _elem14 = new SimpleTypes();
                  _elem14.Read(iprot);
                  SetOfOne.Add(_elem14);
                }
                iprot.ReadSetEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Set) {
              {
                SetOfFive = new THashSet<SimpleTypes>();
                TSet _set15 = iprot.ReadSetBegin();
                for( int _i16 = 0; _i16 < _set15.Count; ++_i16)
                {
                  SimpleTypes _elem17 = new SimpleTypes();
                  _elem17.Read(iprot);
                  SetOfFive.Add(_elem17);
                }
                iprot.ReadSetEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Map) {
              {
                MapStringEmpty = new Dictionary<string, SimpleTypes>();
                TMap _map18 = iprot.ReadMapBegin();
                for( int _i19 = 0; _i19 < _map18.Count; ++_i19)
                {
                  // The key is read before the value, matching the key-then-value order Write
                  // emits for each entry.
                  string _key20;
                  SimpleTypes _val21;
                  _key20 = iprot.ReadString();
                  _val21 = new SimpleTypes();
                  _val21.Read(iprot);
                  // Uses indexer assignment rather than Add, so a duplicate key in the input
                  // overwrites the earlier value. A header count of 5 with two equal keys leaves 4
                  // entries.
                  MapStringEmpty[_key20] = _val21;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Map) {
              {
                MapStringOfOne = new Dictionary<string, SimpleTypes>();
                TMap _map22 = iprot.ReadMapBegin();
                for( int _i23 = 0; _i23 < _map22.Count; ++_i23)
                {
                  string _key24;
                  SimpleTypes _val25;
                  _key24 = iprot.ReadString();
                  _val25 = new SimpleTypes();
                  _val25.Read(iprot);
                  MapStringOfOne[_key24] = _val25;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Map) {
              {
                MapStringOfFive = new Dictionary<string, SimpleTypes>();
                TMap _map26 = iprot.ReadMapBegin();
                for( int _i27 = 0; _i27 < _map26.Count; ++_i27)
                {
                  string _key28;
                  SimpleTypes _val29;
                  _key28 = iprot.ReadString();
                  _val29 = new SimpleTypes();
                  _val29.Read(iprot);
                  MapStringOfFive[_key28] = _val29;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Map) {
              {
                Mapi32Empty = new Dictionary<int, SimpleTypes>();
                TMap _map30 = iprot.ReadMapBegin();
                for( int _i31 = 0; _i31 < _map30.Count; ++_i31)
                {
                  int _key32;
                  SimpleTypes _val33;
                  // Keys here go through ReadI32, and the map header's key and value types are not
                  // checked. A sender must therefore use i32 keys and struct values under IDs 11
                  // to 13.
                  _key32 = iprot.ReadI32();
                  _val33 = new SimpleTypes();
                  _val33.Read(iprot);
                  Mapi32Empty[_key32] = _val33;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Map) {
              {
                Mapi32OfOne = new Dictionary<int, SimpleTypes>();
                TMap _map34 = iprot.ReadMapBegin();
                for( int _i35 = 0; _i35 < _map34.Count; ++_i35)
                {
                  int _key36;
                  SimpleTypes _val37;
                  _key36 = iprot.ReadI32();
                  _val37 = new SimpleTypes();
                  _val37.Read(iprot);
                  Mapi32OfOne[_key36] = _val37;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Map) {
              {
                Mapi32OfFive = new Dictionary<int, SimpleTypes>();
                TMap _map38 = iprot.ReadMapBegin();
                for( int _i39 = 0; _i39 < _map38.Count; ++_i39)
                {
                  int _key40;
                  SimpleTypes _val41;
                  _key40 = iprot.ReadI32();
                  // Each value is a fresh SimpleTypes, so after Read no two map entries share an
                  // instance, even if they shared one before Write.
                  _val41 = new SimpleTypes();
                  _val41.Read(iprot);
                  Mapi32OfFive[_key40] = _val41;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any field with an ID outside 1 to 13 is skipped whole, including nested containers.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the struct header, then each flagged non-null field in ID order, then Stop. Each
    /// container header carries its element wire types and a count taken from the collection's
    /// Count.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ThriftTestRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Both conditions are needed: a raised flag with a null reference would otherwise reach
      // Aggregated.Write and throw a NullReferenceException.
      if (Aggregated != null && __isset.aggregated) {
        field.Name = "aggregated";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Aggregated.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ListEmpty != null && __isset.listEmpty) {
        field.Name = "listEmpty";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The count is written before the elements, so the list must not change during Write. If
          // it does, the foreach throws.
          oprot.WriteListBegin(new TList(TType.Struct, ListEmpty.Count));
          foreach (SimpleTypes _iter42 in ListEmpty)
          {
            // Each element writes its own struct header, fields and Stop, which the reader's
            // per-element Read consumes.
            _iter42.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ListOfOne != null && __isset.listOfOne) {
        field.Name = "listOfOne";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ListOfOne.Count));
          foreach (SimpleTypes _iter43 in ListOfOne)
          {
            _iter43.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ListOfFive != null && __isset.listOfFive) {
        field.Name = "listOfFive";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ListOfFive.Count));
          foreach (SimpleTypes _iter44 in ListOfFive)
          {
            _iter44.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Sets use TType.Set as the field type with TSet headers. The reader requires TType.Set, so
      // elements sent as a List under ID 5 would be skipped.
      if (SetEmpty != null && __isset.setEmpty) {
        field.Name = "setEmpty";
        field.Type = TType.Set;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // Elements go out in THashSet enumeration order; the reader only adds them to a new set
          // and does not depend on that order.
          oprot.WriteSetBegin(new TSet(TType.Struct, SetEmpty.Count));
          foreach (SimpleTypes _iter45 in SetEmpty)
          {
            _iter45.Write(oprot);
          }
          oprot.WriteSetEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (SetOfOne != null && __isset.setOfOne) {
        field.Name = "setOfOne";
        field.Type = TType.Set;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteSetBegin(new TSet(TType.Struct, SetOfOne.Count));
          foreach (SimpleTypes _iter46 in SetOfOne)
          {
            _iter46.Write(oprot);
          }
          oprot.WriteSetEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (SetOfFive != null && __isset.setOfFive) {
        field.Name = "setOfFive";
        field.Type = TType.Set;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteSetBegin(new TSet(TType.Struct, SetOfFive.Count));
          foreach (SimpleTypes _iter47 in SetOfFive)
          {
            _iter47.Write(oprot);
          }
          oprot.WriteSetEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (MapStringEmpty != null && __isset.mapStringEmpty) {
        field.Name = "mapStringEmpty";
        field.Type = TType.Map;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        {
          // The header declares String keys and Struct values, matching the ReadString and
          // SimpleTypes.Read pair the reader uses for field 8.
          oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, MapStringEmpty.Count));
          // Iterates the keys and looks each value up again, so entries go out in the Dictionary's
          // enumeration order.
          foreach (string _iter48 in MapStringEmpty.Keys)
          {
            oprot.WriteString(_iter48);
            // Each stored value must be non-null: only the dictionary reference itself is
            // null-checked before this Write call.
            MapStringEmpty[_iter48].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (MapStringOfOne != null && __isset.mapStringOfOne) {
        field.Name = "mapStringOfOne";
        field.Type = TType.Map;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, MapStringOfOne.Count));
          foreach (string _iter49 in MapStringOfOne.Keys)
          {
            oprot.WriteString(_iter49);
            MapStringOfOne[_iter49].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (MapStringOfFive != null && __isset.mapStringOfFive) {
        field.Name = "mapStringOfFive";
        field.Type = TType.Map;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, MapStringOfFive.Count));
          foreach (string _iter50 in MapStringOfFive.Keys)
          {
            oprot.WriteString(_iter50);
            MapStringOfFive[_iter50].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Mapi32Empty != null && __isset.mapi32Empty) {
        field.Name = "mapi32Empty";
        field.Type = TType.Map;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        {
          // Uses the same layout as the string-keyed maps, with I32 keys. For example, {7: x}
          // writes the header (I32, Struct, 1), then 7, then x's fields and Stop.
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Mapi32Empty.Count));
          foreach (int _iter51 in Mapi32Empty.Keys)
          {
            oprot.WriteI32(_iter51);
            Mapi32Empty[_iter51].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Mapi32OfOne != null && __isset.mapi32OfOne) {
        field.Name = "mapi32OfOne";
        field.Type = TType.Map;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Mapi32OfOne.Count));
          foreach (int _iter52 in Mapi32OfOne.Keys)
          {
            oprot.WriteI32(_iter52);
            Mapi32OfOne[_iter52].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Mapi32OfFive != null && __isset.mapi32OfFive) {
        field.Name = "mapi32OfFive";
        field.Type = TType.Map;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        {
          // The count comes from the dictionary itself, so it matches the number of key-value
          // pairs the loop writes.
          oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Mapi32OfFive.Count));
          foreach (int _iter53 in Mapi32OfFive.Keys)
          {
            oprot.WriteI32(_iter53);
            Mapi32OfFive[_iter53].Write(oprot);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Stop ends the reader's field loop. Without it, Read would treat the following bytes as
      // more fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Only Aggregated is expanded, through SimpleTypes.ToString, with "&lt;null&gt;" when it is
    /// missing. The List and Dictionary collections go through Append(object), which prints their
    /// type name rather than their elements.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ThriftTestRequest(");
      __sb.Append("Aggregated: ");
      __sb.Append(Aggregated== null ? "<null>" : Aggregated.ToString());
      __sb.Append(",ListEmpty: ");
      // A null collection appends nothing, so an unassigned ListEmpty shows as "ListEmpty: " with
      // no value.
      __sb.Append(ListEmpty);
      __sb.Append(",ListOfOne: ");
      __sb.Append(ListOfOne);
      __sb.Append(",ListOfFive: ");
      __sb.Append(ListOfFive);
      __sb.Append(",SetEmpty: ");
      __sb.Append(SetEmpty);
      __sb.Append(",SetOfOne: ");
      __sb.Append(SetOfOne);
      __sb.Append(",SetOfFive: ");
      __sb.Append(SetOfFive);
      __sb.Append(",MapStringEmpty: ");
      __sb.Append(MapStringEmpty);
      __sb.Append(",MapStringOfOne: ");
      __sb.Append(MapStringOfOne);
      __sb.Append(",MapStringOfFive: ");
      __sb.Append(MapStringOfFive);
      __sb.Append(",Mapi32Empty: ");
      __sb.Append(Mapi32Empty);
      __sb.Append(",Mapi32OfOne: ");
      __sb.Append(Mapi32OfOne);
      __sb.Append(",Mapi32OfFive: ");
      __sb.Append(Mapi32OfFive);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
