#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Buying a shop item failed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPurchaseFailedEvent")]
    public class pPurchaseFailedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Only the error code is required. Every other member may be absent.
        /// </summary>
        private ActionError _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ActionError error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// All three context members fall back to 0 when unset, so a reader must check the matching
        /// Specified flag before using them.
        /// </summary>
        private int? _shop_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shop_id
        {
            get { return _shop_id ?? default(int); }
            set { _shop_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool shop_idSpecified
        {
            get { return _shop_id != null; }
            // Turning it on while unset stores the getter's 0. Turning it off sets null, so the
            // field is no longer written.
            set { if (value == (_shop_id == null)) _shop_id = value ? this.shop_id : (int?)null; }
        }
        private bool ShouldSerializeshop_id() { return shop_idSpecified; }
        private void Resetshop_id() { shop_idSpecified = false; }

        /// <summary>
        /// Held as a 64-bit value, unlike shop_id. Narrowing it to int would cut ids above
        /// int.MaxValue.
        /// </summary>
        private long? _shop_item_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"shop_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long shop_item_id
        {
            get { return _shop_item_id ?? default(long); }
            set { _shop_item_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool shop_item_idSpecified
        {
            get { return _shop_item_id != null; }
            set { if (value == (_shop_item_id == null)) _shop_item_id = value ? this.shop_item_id : (long?)null; }
        }
        private bool ShouldSerializeshop_item_id() { return shop_item_idSpecified; }
        private void Resetshop_item_id() { shop_item_idSpecified = false; }

        /// <summary>
        /// An unset value and a real 0 both read as 0. available_inventory_spaceSpecified separates
        /// "no space left" from "not sent".
        /// </summary>
        private int? _available_inventory_space;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"available_inventory_space", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int available_inventory_space
        {
            get { return _available_inventory_space ?? default(int); }
            set { _available_inventory_space = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool available_inventory_spaceSpecified
        {
            get { return _available_inventory_space != null; }
            set { if (value == (_available_inventory_space == null)) _available_inventory_space = value ? this.available_inventory_space : (int?)null; }
        }
        private bool ShouldSerializeavailable_inventory_space() { return available_inventory_spaceSpecified; }
        private void Resetavailable_inventory_space() { available_inventory_spaceSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
