#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An item of the shop.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pShopItem")]
    public class pShopItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Every scalar here is optional with a nullable backing field. An unset one reads as its
        /// default (0, "", or the enum's zero) and is left off the wire.
        /// </summary>
        private long? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id ?? default(long); }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            // Acts only when presence changes. True on an absent id stores 0 and false clears it;
            // true on a present id keeps its value.
            set { if (value == (_id == null)) _id = value ? this.id : (long?)null; }
        }
        /// <summary>
        /// The serializer finds these methods by name. Renaming a ShouldSerialize or Reset pair
        /// breaks the presence check for its field.
        /// </summary>
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private string _name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name ?? ""; }
            set { _name = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nameSpecified
        {
            get { return _name != null; }
            set { if (value == (_name == null)) _name = value ? this.name : (string)null; }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        /// <summary>
        /// Absent reads as the enum's zero value. Without typeSpecified, that cannot be told from a
        /// zero that was sent.
        /// </summary>
        private pProductType? _type;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pProductType type
        {
            get { return _type ?? default(pProductType); }
            set { _type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool typeSpecified
        {
            get { return _type != null; }
            set { if (value == (_type == null)) _type = value ? this.type : (pProductType?)null; }
        }
        private bool ShouldSerializetype() { return typeSpecified; }
        private void Resettype() { typeSpecified = false; }

        private long? _product_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"product_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long product_id
        {
            get { return _product_id ?? default(long); }
            set { _product_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool product_idSpecified
        {
            get { return _product_id != null; }
            set { if (value == (_product_id == null)) _product_id = value ? this.product_id : (long?)null; }
        }
        private bool ShouldSerializeproduct_id() { return product_idSpecified; }
        private void Resetproduct_id() { product_idSpecified = false; }

        /// <summary>
        /// Has no Specified pair. Null means not sent, and DefaultValue(null) marks null as the
        /// default.
        /// </summary>
        private pItem _item = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pItem item
        {
            get { return _item; }
            set { _item = value; }
        }

        /// <summary>
        /// Absent reads as 0, so check priceSpecified before treating an item as free.
        /// </summary>
        private long? _price;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long price
        {
            get { return _price ?? default(long); }
            set { _price = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool priceSpecified
        {
            get { return _price != null; }
            set { if (value == (_price == null)) _price = value ? this.price : (long?)null; }
        }
        private bool ShouldSerializeprice() { return priceSpecified; }
        private void Resetprice() { priceSpecified = false; }

        /// <summary>
        /// Absent reads as 0. quantitySpecified tells a missing quantity from a quantity of 0.
        /// </summary>
        private int? _quantity;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quantity
        {
            get { return _quantity ?? default(int); }
            set { _quantity = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool quantitySpecified
        {
            get { return _quantity != null; }
            set { if (value == (_quantity == null)) _quantity = value ? this.quantity : (int?)null; }
        }
        private bool ShouldSerializequantity() { return quantitySpecified; }
        private void Resetquantity() { quantitySpecified = false; }

        /// <summary>
        /// Same type as the parent, so items can nest to any depth. Never null, and an empty list
        /// is not written.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pShopItem> _subitems = new global::System.Collections.Generic.List<pShopItem>();
        [global::ProtoBuf.ProtoMember(8, Name = @"subitems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pShopItem> subitems
        {
            get { return _subitems; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
