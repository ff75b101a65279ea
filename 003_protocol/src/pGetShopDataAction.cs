#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Asks for the items of a shop.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pGetShopDataAction")]
    public class pGetShopDataAction : global::ProtoBuf.IExtensible
    {
        private int _shop_id;
        /// <summary>
        /// Required, so shop_id 0 is still sent. Ids above 127 take two or more varint bytes; a
        /// negative id takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shop_id
        {
            get { return _shop_id; }
            set { _shop_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
