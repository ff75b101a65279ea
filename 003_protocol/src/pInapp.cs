#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A product sold through the platform's store.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pInapp")]
    public class pInapp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each optional scalar keeps a nullable backing field: null means absent, and only then is
        /// the field left off the wire. The getter turns absent into the type default, so an id of
        /// 0 may mean unsent; check idSpecified.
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
            // Acts only when the flag actually changes. Setting true on an absent id stores the
            // default, 0, which is then written. Setting false clears it. Setting the flag to its
            // current state does nothing, so a value already set is kept.
            set { if (value == (_id == null)) _id = value ? this.id : (long?)null; }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerialize and Reset methods by name, so renaming either breaks
        /// presence handling for the field.
        /// </summary>
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private string _sku;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sku", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sku
        {
            // Absent reads as "", so an empty sku and a missing one look the same here;
            // skuSpecified tells them apart.
            get { return _sku ?? ""; }
            set { _sku = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool skuSpecified
        {
            get { return _sku != null; }
            set { if (value == (_sku == null)) _sku = value ? this.sku : (string)null; }
        }
        private bool ShouldSerializesku() { return skuSpecified; }
        private void Resetsku() { skuSpecified = false; }

        private bool? _is_visible;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"is_visible", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_visible
        {
            // Absent reads as false, the same as a sent false; is_visibleSpecified separates the
            // two.
            get { return _is_visible ?? default(bool); }
            set { _is_visible = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_visibleSpecified
        {
            get { return _is_visible != null; }
            set { if (value == (_is_visible == null)) _is_visible = value ? this.is_visible : (bool?)null; }
        }
        private bool ShouldSerializeis_visible() { return is_visibleSpecified; }
        private void Resetis_visible() { is_visibleSpecified = false; }

        private float? _price;
        /// <summary>
        /// FixedSize means always four bytes on the wire, whatever the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float price
        {
            get { return _price ?? default(float); }
            set { _price = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool priceSpecified
        {
            get { return _price != null; }
            set { if (value == (_price == null)) _price = value ? this.price : (float?)null; }
        }
        private bool ShouldSerializeprice() { return priceSpecified; }
        private void Resetprice() { priceSpecified = false; }

        private string _price_string;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"price_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string price_string
        {
            // A separate text field; nothing here keeps it in step with price.
            get { return _price_string ?? ""; }
            set { _price_string = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool price_stringSpecified
        {
            get { return _price_string != null; }
            set { if (value == (_price_string == null)) _price_string = value ? this.price_string : (string)null; }
        }
        private bool ShouldSerializeprice_string() { return price_stringSpecified; }
        private void Resetprice_string() { price_stringSpecified = false; }

        private long? _revenue_amount;
        /// <summary>
        /// Varint encoded, so a negative amount takes ten bytes. Absent reads as 0; check
        /// revenue_amountSpecified.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"revenue_amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long revenue_amount
        {
            get { return _revenue_amount ?? default(long); }
            set { _revenue_amount = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool revenue_amountSpecified
        {
            get { return _revenue_amount != null; }
            set { if (value == (_revenue_amount == null)) _revenue_amount = value ? this.revenue_amount : (long?)null; }
        }
        private bool ShouldSerializerevenue_amount() { return revenue_amountSpecified; }
        private void Resetrevenue_amount() { revenue_amountSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
