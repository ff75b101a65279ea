#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Buys an item of a shop.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPurchaseAction")]
    public class pPurchaseAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both ids are required and always written, even when 0.
        /// </summary>
        private int _shop_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shop_id
        {
            get { return _shop_id; }
            set { _shop_id = value; }
        }

        private long _shop_item_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"shop_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long shop_item_id
        {
            get { return _shop_item_id; }
            set { _shop_item_id = value; }
        }

        /// <summary>
        /// Optional. Assigning any value, 0 included, marks it specified and it is written.
        /// ShouldSerializeshop_version keeps it off the wire only while it is null.
        /// </summary>
        private int? _shop_version;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"shop_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shop_version
        {
            get { return _shop_version ?? default(int); }
            set { _shop_version = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool shop_versionSpecified
        {
            get { return _shop_version != null; }
            set { if (value == (_shop_version == null)) _shop_version = value ? this.shop_version : (int?)null; }
        }
        private bool ShouldSerializeshop_version() { return shop_versionSpecified; }
        private void Resetshop_version() { shop_versionSpecified = false; }

        /// <summary>
        /// Unset reads as 0, which the getter cannot tell apart from an explicit 0. Check
        /// quantitySpecified before treating 0 as a requested amount.
        /// </summary>
        private int? _quantity;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            // Example: on a new instance, quantitySpecified = true stores 0, and the field is then
            // written as 0.
            set { if (value == (_quantity == null)) _quantity = value ? this.quantity : (int?)null; }
        }
        private bool ShouldSerializequantity() { return quantitySpecified; }
        private void Resetquantity() { quantitySpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
