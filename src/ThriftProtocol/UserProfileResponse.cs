/*
 * Wraps one nested UserProfile struct as Thrift field 1 and moves it to and from a TProtocol. The
 * setter and Read mark __isset.userProfile, and Write sends the profile only when that flag is set
 * and the profile is non-null. Reading and writing of the profile's own fields is left to
 * UserProfile.Read and UserProfile.Write.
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
  public class UserProfileResponse : TAbstractBase, TBase
  {
    private UserProfile _userProfile;
    
    [Serializable]
    public struct Isset {
      public bool userProfile;
    }
    
    public Isset __isset;

    public UserProfileResponse() {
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
            if (field.Type == TType.Struct) {
              // A new profile object is built for each field 1 that arrives, and it reads its own
              // nested struct from the same protocol. A repeated field 1 replaces the earlier
              // profile.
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
      TStruct struc = new TStruct("UserProfileResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A profile that was set to null is left out, so the reply then has no field 1.
      if (UserProfile != null && __isset.userProfile) {
        field.Name = "userProfile";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        UserProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("UserProfileResponse(");
      __sb.Append("UserProfile: ");
      // Null is printed as "<null>"; otherwise the profile's own text is printed.
      __sb.Append(UserProfile== null ? "<null>" : UserProfile.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
