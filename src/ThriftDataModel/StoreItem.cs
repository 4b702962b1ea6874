/*
 * Defines a store entry of 22 integer, string and boolean fields and encodes it as a Thrift
 * struct. Each setter marks its field in __isset. Read decodes IDs 1 to 22 through those setters,
 * and Write emits the flagged fields in ID order, dropping null strings. The partial class's
 * helpers filter on IsStoreBundleItem, sort by Priority and then Id, compare UnlockedBy with a
 * level and key the bundle table by StoreBundleId, so those fields drive bundle lookups. StartAt
 * and EndAt are plain strings that this file neither parses nor checks.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace ThriftDataModel
{
  [Serializable]
  public partial class StoreItem : TAbstractBase, TBase
  {
    /// <summary>
    /// The helpers' bundle listing uses Id as its second sort key, so it breaks ties between equal
    /// Priority values.
    /// </summary>
    private int _id;
    public int Id
    {
      get
      {
        return _id;
      }
      set
      {
        __isset.id = true;
        this._id = value;
      }
    }

    private int _setId;
    public int SetId
    {
      get
      {
        return _setId;
      }
      set
      {
        __isset.setId = true;
        this._setId = value;
      }
    }

    private string _name;
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    /// <summary>
    /// SKU is handled like the other text fields: it is written only when flagged and not null.
    /// </summary>
    private string _sku;
    public string SKU
    {
      get
      {
        return _sku;
      }
      set
      {
        __isset.sku = true;
        this._sku = value;
      }
    }

    private string _assetName;
    public string AssetName
    {
      get
      {
        return _assetName;
      }
      set
      {
        __isset.assetName = true;
        this._assetName = value;
      }
    }

    /// <summary>
    /// AssetName2 has its own ID 6 and its own flag, separate from AssetName at ID 5; setting one
    /// never affects the other.
    /// </summary>
    private string _assetName2;
    public string AssetName2
    {
      get
      {
        return _assetName2;
      }
      set
      {
        __isset.assetName2 = true;
        this._assetName2 = value;
      }
    }

    private string _bundlePopupAsset;
    public string BundlePopupAsset
    {
      get
      {
        return _bundlePopupAsset;
      }
      set
      {
        __isset.bundlePopupAsset = true;
        this._bundlePopupAsset = value;
      }
    }

    /// <summary>
    /// BundleId (ID 8) and StoreBundleId (ID 22) are separate fields; the helpers look bundles up
    /// only by StoreBundleId.
    /// </summary>
    private int _bundleId;
    public int BundleId
    {
      get
      {
        return _bundleId;
      }
      set
      {
        __isset.bundleId = true;
        this._bundleId = value;
      }
    }

    private int _productId;
    public int ProductId
    {
      get
      {
        return _productId;
      }
      set
      {
        __isset.productId = true;
        this._productId = value;
      }
    }

    private int _quantity;
    public int Quantity
    {
      get
      {
        return _quantity;
      }
      set
      {
        __isset.quantity = true;
        this._quantity = value;
      }
    }

    private int _costItemId;
    public int CostItemId
    {
      get
      {
        return _costItemId;
      }
      set
      {
        __isset.costItemId = true;
        this._costItemId = value;
      }
    }

    /// <summary>
    /// Price and Price2 are independent 32-bit integers with IDs 12 and 13; nothing in this class
    /// relates them or checks their range.
    /// </summary>
    private int _price;
    public int Price
    {
      get
      {
        return _price;
      }
      set
      {
        __isset.price = true;
        this._price = value;
      }
    }

    private int _price2;
    public int Price2
    {
      get
      {
        return _price2;
      }
      set
      {
        __isset.price2 = true;
        this._price2 = value;
      }
    }

    /// <summary>
    /// The helpers sort bundles by ascending Priority, so a smaller value comes first; an unset
    /// Priority counts as 0.
    /// </summary>
    private int _priority;
    public int Priority
    {
      get
      {
        return _priority;
      }
      set
      {
        __isset.priority = true;
        this._priority = value;
      }
    }

    private bool _isEnabled;
    public bool IsEnabled
    {
      get
      {
        return _isEnabled;
      }
      set
      {
        __isset.isEnabled = true;
        this._isEnabled = value;
      }
    }

    /// <summary>
    /// IsTimeLimited and TimeLimit are stored and sent independently; this class does not require
    /// one when the other is set.
    /// </summary>
    private bool _isTimeLimited;
    public bool IsTimeLimited
    {
      get
      {
        return _isTimeLimited;
      }
      set
      {
        __isset.isTimeLimited = true;
        this._isTimeLimited = value;
      }
    }

    private int _timeLimit;
    public int TimeLimit
    {
      get
      {
        return _timeLimit;
      }
      set
      {
        __isset.timeLimit = true;
        this._timeLimit = value;
      }
    }

    /// <summary>
    /// Kept as raw text, so any format the source supplies is stored and sent again unchanged; a
    /// null value is never written.
    /// </summary>
    private string _startAt;
    public string StartAt
    {
      get
      {
        return _startAt;
      }
      set
      {
        __isset.startAt = true;
        this._startAt = value;
      }
    }

    private string _endAt;
    public string EndAt
    {
      get
      {
        return _endAt;
      }
      set
      {
        __isset.endAt = true;
        this._endAt = value;
      }
    }

    /// <summary>
    /// The helpers compare this with a level. The exact-match query ignores 0, but the up-to query
    /// picks the highest UnlockedBy not above the level. For example, at level 5 with entries of 0
    /// and 3, it returns the entry with 3, and an entry with 0 wins only when nothing higher fits.
    /// </summary>
    private int _unlockedBy;
    public int UnlockedBy
    {
      get
      {
        return _unlockedBy;
      }
      set
      {
        __isset.unlockedBy = true;
        this._unlockedBy = value;
      }
    }

    /// <summary>
    /// The helpers' bundle queries consider only entries where this flag is true.
    /// </summary>
    private bool _isStoreBundleItem;
    public bool IsStoreBundleItem
    {
      get
      {
        return _isStoreBundleItem;
      }
      set
      {
        __isset.isStoreBundleItem = true;
        this._isStoreBundleItem = value;
      }
    }

    /// <summary>
    /// This is the key into DataModel.StoreBundles. When the key is not present there, the helper
    /// returns an empty entry list instead of null.
    /// </summary>
    private int _storeBundleId;
    public int StoreBundleId
    {
      get
      {
        return _storeBundleId;
      }
      set
      {
        __isset.storeBundleId = true;
        this._storeBundleId = value;
      }
    }


    /// <summary>
    /// Holds 22 flags, one per property, in field-ID order; all start false when the object is
    /// constructed.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool setId;
      public bool name;
      public bool sku;
      public bool assetName;
      public bool assetName2;
      public bool bundlePopupAsset;
      public bool bundleId;
      public bool productId;
      public bool quantity;
      public bool costItemId;
      public bool price;
      public bool price2;
      public bool priority;
      public bool isEnabled;
      public bool isTimeLimited;
      public bool timeLimit;
      public bool startAt;
      public bool endAt;
      public bool unlockedBy;
      public bool isStoreBundleItem;
      public bool storeBundleId;
    }

    public StoreItem() {
    }

    /// <summary>
    /// Consumes fields until Stop. IDs may arrive in any order, and a repeated ID simply overwrites
    /// the earlier value through the setter.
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
              Id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              SetId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              SKU = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              AssetName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              AssetName2 = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              BundlePopupAsset = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              BundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              ProductId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              Quantity = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              CostItemId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              Price = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I32) {
              Price2 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              Priority = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            // IDs 15, 16 and 21 require the Bool wire type; any other type under those IDs is
            // skipped.
            if (field.Type == TType.Bool) {
              IsEnabled = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.Bool) {
              IsTimeLimited = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              TimeLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            // StartAt is read as a string without any parsing.
            if (field.Type == TType.String) {
              StartAt = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.String) {
              EndAt = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.I32) {
              UnlockedBy = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.Bool) {
              IsStoreBundleItem = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.I32) {
              StoreBundleId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs outside 1 to 22 are skipped, so extra fields from a peer do not stop decoding.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Pairs with ReadFieldBegin for every field, skipped ones included.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits fields in ascending ID order whatever order the properties were set in; the output
    /// depends only on the current values and flags.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("StoreItem");
      oprot.WriteStructBegin(struc);
      // Reused for every field; its name, type and ID are overwritten each time.
      TField field = new TField();
      if (__isset.id) {
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.setId) {
        field.Name = "setId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SetId);
        oprot.WriteFieldEnd();
      }
      // All seven string fields, IDs 3 to 7 plus StartAt and EndAt, need a non-null value as well
      // as the flag.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (SKU != null && __isset.sku) {
        field.Name = "sku";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SKU);
        oprot.WriteFieldEnd();
      }
      if (AssetName != null && __isset.assetName) {
        field.Name = "assetName";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AssetName);
        oprot.WriteFieldEnd();
      }
      if (AssetName2 != null && __isset.assetName2) {
        field.Name = "assetName2";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AssetName2);
        oprot.WriteFieldEnd();
      }
      if (BundlePopupAsset != null && __isset.bundlePopupAsset) {
        field.Name = "bundlePopupAsset";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BundlePopupAsset);
        oprot.WriteFieldEnd();
      }
      if (__isset.bundleId) {
        field.Name = "bundleId";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BundleId);
        oprot.WriteFieldEnd();
      }
      if (__isset.productId) {
        field.Name = "productId";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProductId);
        oprot.WriteFieldEnd();
      }
      if (__isset.quantity) {
        field.Name = "quantity";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quantity);
        oprot.WriteFieldEnd();
      }
      if (__isset.costItemId) {
        field.Name = "costItemId";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CostItemId);
        oprot.WriteFieldEnd();
      }
      // An explicit Price of 0 is written because its flag is set; an unset Price is omitted and
      // reads back as 0 on a fresh receiver.
      if (__isset.price) {
        field.Name = "price";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Price);
        oprot.WriteFieldEnd();
      }
      if (__isset.price2) {
        field.Name = "price2";
        field.Type = TType.I32;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Price2);
        oprot.WriteFieldEnd();
      }
      if (__isset.priority) {
        field.Name = "priority";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Priority);
        oprot.WriteFieldEnd();
      }
      if (__isset.isEnabled) {
        field.Name = "isEnabled";
        field.Type = TType.Bool;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsEnabled);
        oprot.WriteFieldEnd();
      }
      if (__isset.isTimeLimited) {
        field.Name = "isTimeLimited";
        field.Type = TType.Bool;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsTimeLimited);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeLimit) {
        field.Name = "timeLimit";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TimeLimit);
        oprot.WriteFieldEnd();
      }
      if (StartAt != null && __isset.startAt) {
        field.Name = "startAt";
        field.Type = TType.String;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(StartAt);
        oprot.WriteFieldEnd();
      }
      if (EndAt != null && __isset.endAt) {
        field.Name = "endAt";
        field.Type = TType.String;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EndAt);
        oprot.WriteFieldEnd();
      }
      if (__isset.unlockedBy) {
        field.Name = "unlockedBy";
        field.Type = TType.I32;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UnlockedBy);
        oprot.WriteFieldEnd();
      }
      // A false IsStoreBundleItem is written whenever it is flagged, so a receiver can tell an
      // explicit false from absence through its own flag.
      if (__isset.isStoreBundleItem) {
        field.Name = "isStoreBundleItem";
        field.Type = TType.Bool;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsStoreBundleItem);
        oprot.WriteFieldEnd();
      }
      if (__isset.storeBundleId) {
        field.Name = "storeBundleId";
        field.Type = TType.I32;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StoreBundleId);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is the only thing that ends the receiving Read loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists all 22 values, flagged or not. Null strings print as empty and booleans as True or
    /// False, as in ",IsEnabled: True".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("StoreItem(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",SetId: ");
      __sb.Append(SetId);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",SKU: ");
      __sb.Append(SKU);
      __sb.Append(",AssetName: ");
      __sb.Append(AssetName);
      __sb.Append(",AssetName2: ");
      __sb.Append(AssetName2);
      __sb.Append(",BundlePopupAsset: ");
      __sb.Append(BundlePopupAsset);
      __sb.Append(",BundleId: ");
      __sb.Append(BundleId);
      __sb.Append(",ProductId: ");
      __sb.Append(ProductId);
      __sb.Append(",Quantity: ");
      __sb.Append(Quantity);
      __sb.Append(",CostItemId: ");
      __sb.Append(CostItemId);
      __sb.Append(",Price: ");
      __sb.Append(Price);
      __sb.Append(",Price2: ");
      __sb.Append(Price2);
      __sb.Append(",Priority: ");
      __sb.Append(Priority);
      __sb.Append(",IsEnabled: ");
      __sb.Append(IsEnabled);
      __sb.Append(",IsTimeLimited: ");
      __sb.Append(IsTimeLimited);
      __sb.Append(",TimeLimit: ");
      __sb.Append(TimeLimit);
      __sb.Append(",StartAt: ");
      __sb.Append(StartAt);
      __sb.Append(",EndAt: ");
      __sb.Append(EndAt);
      __sb.Append(",UnlockedBy: ");
      __sb.Append(UnlockedBy);
      __sb.Append(",IsStoreBundleItem: ");
      __sb.Append(IsStoreBundleItem);
      __sb.Append(",StoreBundleId: ");
      __sb.Append(StoreBundleId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
