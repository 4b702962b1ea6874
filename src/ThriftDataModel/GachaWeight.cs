/*
 * Carries two 32-bit integers, each with a presence flag, and converts them to and from a Thrift
 * protocol stream. The setters raise the flags, and Read assigns through those setters. Write
 * emits only the flagged fields in ID order, then the Stop marker that ends Read's loop.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public class GachaWeight : TAbstractBase, TBase
  {
    private int _gachaBucketId;
    public int GachaBucketId
    {
      get
      {
        return _gachaBucketId;
      }
      set
      {
        // Any assignment, 0 included, marks the field so that Write sends it.
        __isset.gachaBucketId = true;
        this._gachaBucketId = value;
      }
    }

    private int _carousel;
    public int Carousel
    {
      get
      {
        return _carousel;
      }
      set
      {
        __isset.carousel = true;
        this._carousel = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool gachaBucketId;
      public bool carousel;
    }

    public GachaWeight() {
    }

    /// <summary>
    /// Example: a stream holding only field 2 with value 7 sets Carousel to 7 and raises its flag.
    /// GachaBucketId keeps its earlier value and flag.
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
            if (field.Type == TType.I32) {
              GachaBucketId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Carousel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs other than 1 and 2, and IDs 1 or 2 with a non-I32 type, are skipped so that
          // reading goes on at the next header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("GachaWeight");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.gachaBucketId) {
        field.Name = "gachaBucketId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GachaBucketId);
        oprot.WriteFieldEnd();
      }
      // When neither flag is raised, Write produces an empty struct holding only the Stop marker.
      if (__isset.carousel) {
        field.Name = "carousel";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Carousel);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints both values regardless of the flags.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GachaWeight(");
      __sb.Append("GachaBucketId: ");
      __sb.Append(GachaBucketId);
      __sb.Append(",Carousel: ");
      __sb.Append(Carousel);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
