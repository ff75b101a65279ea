#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An item lying on the map.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pItemEntity")]
    public class pItemEntity : global::ProtoBuf.IExtensible
    {
        private pItemStack _item_stack = null;
        /// <summary>
        /// Nested message, null by default and then not written. A reader gets null back, so an
        /// entity may arrive with no stack, and code using it must check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"item_stack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pItemStack item_stack
        {
            get { return _item_stack; }
            set { _item_stack = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
