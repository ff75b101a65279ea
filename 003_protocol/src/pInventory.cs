#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The item stacks of an inventory, one per slot.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pInventory")]
    public class pInventory : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Stacks are written in list order and read back in that order, so a stack's index is its
        /// only position here. An empty list is sent as nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pItemStack> _item_stacks = new global::System.Collections.Generic.List<pItemStack>();
        [global::ProtoBuf.ProtoMember(1, Name = @"item_stacks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pItemStack> item_stacks
        {
            get { return _item_stacks; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
