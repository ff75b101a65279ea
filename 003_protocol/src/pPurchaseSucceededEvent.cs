#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A shop item was bought.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPurchaseSucceededEvent")]
    public class pPurchaseSucceededEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both ids are required and written even when 0. Their member numbers and types match
        /// those in pPurchaseAction.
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

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
