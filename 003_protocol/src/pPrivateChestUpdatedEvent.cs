#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A slot of the private chest changed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPrivateChestUpdatedEvent")]
    public class pPrivateChestUpdatedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so slot 0 is written like any other slot.
        /// </summary>
        private int _slot;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        /// <summary>
        /// Null is not written and reads back as null. The code has no other marker for this
        /// member's absence.
        /// </summary>
        private pItemStack _item_stack = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"item_stack", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
