/*
 * Holds a user stats record and moves it to and from a Thrift protocol stream. Three required
 * fields are plain auto-properties, while the six optional ones sit behind setters that mark a
 * matching flag in __isset. Read decodes fields by numeric ID into those properties, so reading
 * marks optional flags as a side effect, and it rejects a struct lacking any required field. Write
 * always emits the three required fields and emits each optional one only when its flag is set
 * and, for reference types, its value is non-null. ToString dumps every property regardless of
 * flags.
 */
namespace ThriftProtocol
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Thrift;
    using Thrift.Collections;
    using Thrift.Protocol;
    using Thrift.Transport;

    [Serializable]
    public class UserStats : TAbstractBase, TBase
    {
        /// <summary>
        /// Assign these through their properties, not directly, or Write will skip the value
        /// because its flag stays false.
        /// </summary>
        private string _mobageThumbnailUrl;
        private long _createdAt;
        private string _facebookId;
        private bool _completedTutorial;
        private string _displayName;
        private Dictionary<string, string> _eventStats;

        /// <summary>
        /// One flag per optional field, set to true by each setter and by Read through those
        /// setters; nothing in this class resets a flag, so once set a field stays eligible for
        /// Write.
        /// </summary>
        public Isset __isset;
        [Serializable]
        public struct Isset {
          public bool mobageThumbnailUrl;
          public bool createdAt;
          public bool facebookId;
          public bool completedTutorial;
          public bool displayName;
          public bool eventStats;
        }

        /// <summary>
        /// Leaves the required fields at their defaults: UserName null, UserId and LastLogin zero.
        /// </summary>
        public UserStats() {
        }

        /// <summary>
        /// Sets the three required fields; the optional ones stay unset with their flags false.
        /// </summary>
        public UserStats(string userName, long userId, long lastLogin) : this() {
          this.UserName = userName;
          this.UserId = userId;
          this.LastLogin = lastLogin;
        }

        /// <summary>
        /// Required fields carry no isset flag; Read tracks their presence with local variables
        /// instead, and Write always sends them.
        /// </summary>
        public string UserName { get; set; }

        public long UserId { get; set; }

        public long LastLogin { get; set; }

        public string MobageThumbnailUrl {
          get {
            return _mobageThumbnailUrl;
          }
          // Setting null still marks the flag; Write then skips the field because it also checks
          // for null.
          set {
            __isset.mobageThumbnailUrl = true;
            this._mobageThumbnailUrl = value;
          }
        }

        public long CreatedAt {
          get {
            return _createdAt;
          }
          // For value-type fields the flag alone decides whether Write sends them, so assigning 0
          // still sends a zero timestamp.
          set {
            __isset.createdAt = true;
            this._createdAt = value;
          }
        }

        public string FacebookId {
          get {
            return _facebookId;
          }
          set {
            __isset.facebookId = true;
            this._facebookId = value;
          }
        }

        public bool CompletedTutorial {
          get {
            return _completedTutorial;
          }
          // Assigning false marks the flag, so Write sends an explicit false rather than omitting
          // the field.
          set {
            __isset.completedTutorial = true;
            this._completedTutorial = value;
          }
        }

        public string DisplayName {
          get {
            return _displayName;
          }
          set {
            __isset.displayName = true;
            this._displayName = value;
          }
        }

        public Dictionary<string, string> EventStats {
          get {
            return _eventStats;
          }
          set {
            __isset.eventStats = true;
            this._eventStats = value;
          }
        }

        /// <summary>
        /// Consumes one struct from iprot, looping over fields until the Stop marker and matching
        /// each by ID and expected wire type. A field with a known ID but another type, or an
        /// unknown ID such as 5, is skipped rather than failing. Fields may arrive in any order,
        /// and a repeated ID overwrites the earlier value.
        /// </summary>
        public void Read (TProtocol iprot)
        {
          // Required fields have no __isset entry, so their presence is tracked here and checked
          // after the struct ends.
          bool isset_userName = false;
          bool isset_userId = false;
          bool isset_lastLogin = false;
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
                if (field.Type == TType.String) {
                  UserName = iprot.ReadString();
                  isset_userName = true;
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == TType.I64) {
                  UserId = iprot.ReadI64();
                  isset_userId = true;
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 3:
                if (field.Type == TType.I64) {
                  LastLogin = iprot.ReadI64();
                  isset_lastLogin = true;
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == TType.String) {
                  MobageThumbnailUrl = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 6:
                if (field.Type == TType.I64) {
                  CreatedAt = iprot.ReadI64();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 7:
                if (field.Type == TType.String) {
                  FacebookId = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 8:
                if (field.Type == TType.Bool) {
                  CompletedTutorial = iprot.ReadBool();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 9:
                if (field.Type == TType.String) {
                  DisplayName = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 10:
                if (field.Type == TType.Map) {
                  {
                    // A fresh dictionary replaces any previous map; a duplicate key in the stream
                    // overwrites the earlier entry, so the last value wins.
                    EventStats = new Dictionary<string, string>();
                    TMap _map301 = iprot.ReadMapBegin();
                    // Reads exactly the count announced in the map header, each entry as a key
                    // string followed by a value string.
                    for( int _i302 = 0; _i302 < _map301.Count; ++_i302)
                    {
                      string _key303;
                      string _val304;
                      _key303 = iprot.ReadString();
                      _val304 = iprot.ReadString();
                      EventStats[_key303] = _val304;
                    }
                    iprot.ReadMapEnd();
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
          // Checked only after ReadStructEnd, so the struct is fully consumed even on failure; the
          // object may already hold partially read values when the exception is thrown.
          if (!isset_userName)
            throw new TProtocolException(TProtocolException.INVALID_DATA);
          if (!isset_userId)
            throw new TProtocolException(TProtocolException.INVALID_DATA);
          if (!isset_lastLogin)
            throw new TProtocolException(TProtocolException.INVALID_DATA);
        }

        /// <summary>
        /// Writes fields in ascending ID order, reusing one TField instance and overwriting its
        /// name, type and ID before each WriteFieldBegin.
        /// </summary>
        public void Write(TProtocol oprot) {
          TStruct struc = new TStruct("UserStats");
          oprot.WriteStructBegin(struc);
          TField field = new TField();
          field.Name = "userName";
          field.Type = TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(UserName);
          oprot.WriteFieldEnd();
          field.Name = "userId";
          field.Type = TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(UserId);
          oprot.WriteFieldEnd();
          field.Name = "lastLogin";
          field.Type = TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(LastLogin);
          oprot.WriteFieldEnd();
          // Field IDs jump from 4 to 6; ID 5 is neither written here nor read.
          if (MobageThumbnailUrl != null && __isset.mobageThumbnailUrl) {
            field.Name = "mobageThumbnailUrl";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(MobageThumbnailUrl);
            oprot.WriteFieldEnd();
          }
          if (__isset.createdAt) {
            field.Name = "createdAt";
            field.Type = TType.I64;
            field.ID = 6;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(CreatedAt);
            oprot.WriteFieldEnd();
          }
          if (FacebookId != null && __isset.facebookId) {
            field.Name = "facebookId";
            field.Type = TType.String;
            field.ID = 7;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(FacebookId);
            oprot.WriteFieldEnd();
          }
          if (__isset.completedTutorial) {
            field.Name = "completedTutorial";
            field.Type = TType.Bool;
            field.ID = 8;
            oprot.WriteFieldBegin(field);
            oprot.WriteBool(CompletedTutorial);
            oprot.WriteFieldEnd();
          }
          if (DisplayName != null && __isset.displayName) {
            field.Name = "displayName";
            field.Type = TType.String;
            field.ID = 9;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(DisplayName);
            oprot.WriteFieldEnd();
          }
          if (EventStats != null && __isset.eventStats) {
            field.Name = "eventStats";
            field.Type = TType.Map;
            field.ID = 10;
            oprot.WriteFieldBegin(field);
            {
              // The header carries key type, value type and entry count, which Read uses to know
              // how many string pairs follow; entries go out in the dictionary's enumeration
              // order.
              oprot.WriteMapBegin(new TMap(TType.String, TType.String, EventStats.Count));
              foreach (string _iter305 in EventStats.Keys)
              {
                oprot.WriteString(_iter305);
                oprot.WriteString(EventStats[_iter305]);
              }
              oprot.WriteMapEnd();
            }
            oprot.WriteFieldEnd();
          }
          // The Stop marker ends the field list, and Read's loop relies on it to terminate.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }

        /// <summary>
        /// Lists all nine properties whatever their flags, so unset optionals show defaults; null
        /// strings append nothing, and EventStats appears as the dictionary's type name rather than
        /// its entries.
        /// </summary>
        public override string ToString() {
          StringBuilder __sb = new StringBuilder("UserStats(");
          __sb.Append("UserName: ");
          __sb.Append(UserName);
          __sb.Append(",UserId: ");
          __sb.Append(UserId);
          __sb.Append(",LastLogin: ");
          __sb.Append(LastLogin);
          __sb.Append(",MobageThumbnailUrl: ");
          __sb.Append(MobageThumbnailUrl);
          __sb.Append(",CreatedAt: ");
          __sb.Append(CreatedAt);
          __sb.Append(",FacebookId: ");
          __sb.Append(FacebookId);
          __sb.Append(",CompletedTutorial: ");
          __sb.Append(CompletedTutorial);
          __sb.Append(",DisplayName: ");
          __sb.Append(DisplayName);
          __sb.Append(",EventStats: ");
          __sb.Append(EventStats);
          __sb.Append(")");
          return __sb.ToString();
        }

    }

}
