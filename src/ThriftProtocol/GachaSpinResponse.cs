/*
 * Reports a gacha spin's results as an eight-field Thrift struct. Fields 1 to 3 are string lists
 * for armor, melee and ranged, fields 4 to 6 are int lists under the gifted names, field 7 is a
 * list of GachaExtraItem structs and field 8 is the UserProfile. Every field is optional: setters
 * flag __isset, Write sends a field only when it is flagged and non-null, and Read assigns through
 * the setters so each received field is flagged. Lists travel as a header with element type and
 * count, followed by that many elements. Nested structs serialize themselves through their own
 * Read and Write inside this struct's field framing.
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
  public class GachaSpinResponse : TAbstractBase, TBase
  {
    /// <summary>
    /// Read checks only that each of these fields arrives as a List, then reads elements as the
    /// type declared here (String for 1 to 3, I32 for 4 to 6, struct for 7), so the sender's
    /// element type must match.
    /// </summary>
    private List<string> _armorList;
    private List<string> _meleeWeaponList;
    private List<string> _rangedWeaponList;
    private List<int> _giftedArmorList;
    private List<int> _giftedMeleeWeaponList;
    private List<int> _giftedRangedWeaponList;
    private List<GachaExtraItem> _gachaExtraItems;
    private UserProfile _userProfile;
    
    /// <summary>
    /// Eight flags, one per field; a list set to null and a list never set both stay off the wire,
    /// but only the first leaves its flag true.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool armorList;
      public bool meleeWeaponList;
      public bool rangedWeaponList;
      public bool giftedArmorList;
      public bool giftedMeleeWeaponList;
      public bool giftedRangedWeaponList;
      public bool gachaExtraItems;
      public bool userProfile;
    }
    
    public Isset __isset;

    public GachaSpinResponse() {
    }

    public List<string> ArmorList {
      get {
        return _armorList;
      }
      set {
        __isset.armorList = true;
        this._armorList = value;
      }
    }

    public List<string> MeleeWeaponList {
      get {
        return _meleeWeaponList;
      }
      set {
        __isset.meleeWeaponList = true;
        this._meleeWeaponList = value;
      }
    }

    public List<string> RangedWeaponList {
      get {
        return _rangedWeaponList;
      }
      set {
        __isset.rangedWeaponList = true;
        this._rangedWeaponList = value;
      }
    }

    public List<int> GiftedArmorList {
      get {
        return _giftedArmorList;
      }
      set {
        __isset.giftedArmorList = true;
        this._giftedArmorList = value;
      }
    }

    public List<int> GiftedMeleeWeaponList {
      get {
        return _giftedMeleeWeaponList;
      }
      set {
        __isset.giftedMeleeWeaponList = true;
        this._giftedMeleeWeaponList = value;
      }
    }

    public List<int> GiftedRangedWeaponList {
      get {
        return _giftedRangedWeaponList;
      }
      set {
        __isset.giftedRangedWeaponList = true;
        this._giftedRangedWeaponList = value;
      }
    }

    public List<GachaExtraItem> GachaExtraItems {
      get {
        return _gachaExtraItems;
      }
      set {
        __isset.gachaExtraItems = true;
        this._gachaExtraItems = value;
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
    /// Read never clears existing lists, so a field absent from the input keeps whatever this
    /// instance held before.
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
        // Each case accepts its field only with the expected wire type; on a mismatch Skip
        // consumes the whole value, list or struct included, so the next header is read from the
        // right place.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces whatever ArmorList held, and because it is assigned before
                // filling, the field is flagged even when the header count is 0.
                ArmorList = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                // Loops exactly the header's count; for example, a header of String with count 3
                // reads three strings, then ReadListEnd closes the list.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = iprot.ReadString();
                  ArmorList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                MeleeWeaponList = new List<string>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  string _elem5 = iprot.ReadString();
                  MeleeWeaponList.Add(_elem5);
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
                RangedWeaponList = new List<string>();
                TList _list6 = iprot.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  string _elem8 = iprot.ReadString();
                  RangedWeaponList.Add(_elem8);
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
                // The gifted lists hold ints read with ReadI32, unlike the string lists of cases 1
                // to 3.
                GiftedArmorList = new List<int>();
                TList _list9 = iprot.ReadListBegin();
                for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                {
                  int _elem11 = iprot.ReadI32();
                  GiftedArmorList.Add(_elem11);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                GiftedMeleeWeaponList = new List<int>();
                TList _list12 = iprot.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  int _elem14 = iprot.ReadI32();
                  GiftedMeleeWeaponList.Add(_elem14);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                GiftedRangedWeaponList = new List<int>();
                TList _list15 = iprot.ReadListBegin();
                for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                {
                  int _elem17 = iprot.ReadI32();
                  GiftedRangedWeaponList.Add(_elem17);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.List) {
              {
                // Each element is a new GachaExtraItem that reads its own fields up to its stop
                // marker, so the next loop turn starts at the following element.
                GachaExtraItems = new List<GachaExtraItem>();
                TList _list18 = iprot.ReadListBegin();
                for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                {
                  GachaExtraItem _elem20 = new GachaExtraItem();
                  _elem20.Read(iprot);
                  GachaExtraItems.Add(_elem20);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Struct) {
              // The profile reads its own fields from the same protocol, inside this field's begin
              // and end.
              UserProfile = new UserProfile();
              UserProfile.Read(iprot);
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
      TStruct struc = new TStruct("GachaSpinResponse");
      oprot.WriteStructBegin(struc);
      // One TField is reused for all eight fields; each block resets Name, Type and ID before
      // WriteFieldBegin.
      TField field = new TField();
      if (ArmorList != null && __isset.armorList) {
        field.Name = "armorList";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken from the list before its elements are written, and a reader
          // loops exactly that many times; changing the list while Write runs would make the
          // foreach throw.
          oprot.WriteListBegin(new TList(TType.String, ArmorList.Count));
          foreach (string _iter21 in ArmorList)
          {
            oprot.WriteString(_iter21);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (MeleeWeaponList != null && __isset.meleeWeaponList) {
        field.Name = "meleeWeaponList";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, MeleeWeaponList.Count));
          foreach (string _iter22 in MeleeWeaponList)
          {
            oprot.WriteString(_iter22);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RangedWeaponList != null && __isset.rangedWeaponList) {
        field.Name = "rangedWeaponList";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, RangedWeaponList.Count));
          foreach (string _iter23 in RangedWeaponList)
          {
            oprot.WriteString(_iter23);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GiftedArmorList != null && __isset.giftedArmorList) {
        field.Name = "giftedArmorList";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The gifted lists are declared with I32 elements, matching the ReadI32 calls in Read's
          // cases 4 to 6.
          oprot.WriteListBegin(new TList(TType.I32, GiftedArmorList.Count));
          foreach (int _iter24 in GiftedArmorList)
          {
            oprot.WriteI32(_iter24);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GiftedMeleeWeaponList != null && __isset.giftedMeleeWeaponList) {
        field.Name = "giftedMeleeWeaponList";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, GiftedMeleeWeaponList.Count));
          foreach (int _iter25 in GiftedMeleeWeaponList)
          {
            oprot.WriteI32(_iter25);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GiftedRangedWeaponList != null && __isset.giftedRangedWeaponList) {
        field.Name = "giftedRangedWeaponList";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, GiftedRangedWeaponList.Count));
          foreach (int _iter26 in GiftedRangedWeaponList)
          {
            oprot.WriteI32(_iter26);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GachaExtraItems != null && __isset.gachaExtraItems) {
        field.Name = "gachaExtraItems";
        field.Type = TType.List;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          // Declared as a list of Struct; each extra item writes its own fields and stop marker,
          // which is what lets GachaExtraItem.Read in case 7 find each element's end.
          oprot.WriteListBegin(new TList(TType.Struct, GachaExtraItems.Count));
          foreach (GachaExtraItem _iter27 in GachaExtraItems)
          {
            _iter27.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The profile goes last as field 8; Read dispatches on id, so write order doesn't matter to
      // it, but the ids themselves must stay fixed.
      if (UserProfile != null && __isset.userProfile) {
        field.Name = "userProfile";
        field.Type = TType.Struct;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        UserProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Only UserProfile needs a null guard, since StringBuilder.Append takes a null list or string
    /// without throwing and appends nothing.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaSpinResponse(");
      __sb.Append("ArmorList: ");
      __sb.Append(ArmorList);
      __sb.Append(",MeleeWeaponList: ");
      __sb.Append(MeleeWeaponList);
      __sb.Append(",RangedWeaponList: ");
      __sb.Append(RangedWeaponList);
      __sb.Append(",GiftedArmorList: ");
      __sb.Append(GiftedArmorList);
      __sb.Append(",GiftedMeleeWeaponList: ");
      __sb.Append(GiftedMeleeWeaponList);
      __sb.Append(",GiftedRangedWeaponList: ");
      __sb.Append(GiftedRangedWeaponList);
      __sb.Append(",GachaExtraItems: ");
      __sb.Append(GachaExtraItems);
      __sb.Append(",UserProfile: ");
      __sb.Append(UserProfile== null ? "<null>" : UserProfile.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
