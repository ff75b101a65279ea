#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The items of a shop.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pShopDataEvent")]
    public class pShopDataEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so shop_id 0 is still written.
        /// </summary>
        private int _shop_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shop_id
        {
            get { return _shop_id; }
            set { _shop_id = value; }
        }

        /// <summary>
        /// Absent reads as 0. shop_versionSpecified separates a missing version from version 0.
        /// </summary>
        private int? _shop_version;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"shop_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Read-only and never null; deserializing adds to it. An empty list is not written, so an
        /// empty shop and an absent field arrive alike.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pShopItem> _shop = new global::System.Collections.Generic.List<pShopItem>();
        [global::ProtoBuf.ProtoMember(3, Name = @"shop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pShopItem> shop
        {
            get { return _shop; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
