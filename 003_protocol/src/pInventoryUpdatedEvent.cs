#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Slots of the player's inventory changed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pInventoryUpdatedEvent")]
    public class pInventoryUpdatedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// slot and item_stack are two separate repeated fields. Nothing in this class keeps them
        /// the same length or ties an entry in one to an entry in the other. The ints are unpacked
        /// varints with one tag each.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _slot = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> slot
        {
            get { return _slot; }
        }

        /// <summary>
        /// Readonly like slot, so a merge into an existing instance appends to both lists
        /// independently.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pItemStack> _item_stack = new global::System.Collections.Generic.List<pItemStack>();
        [global::ProtoBuf.ProtoMember(2, Name = @"item_stack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pItemStack> item_stack
        {
            get { return _item_stack; }
        }

        private bool? _breaking_happened;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"breaking_happened", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool breaking_happened
        {
            // Absent reads as false; breaking_happenedSpecified separates that from a sent false.
            get { return _breaking_happened ?? default(bool); }
            set { _breaking_happened = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool breaking_happenedSpecified
        {
            get { return _breaking_happened != null; }
            set { if (value == (_breaking_happened == null)) _breaking_happened = value ? this.breaking_happened : (bool?)null; }
        }
        private bool ShouldSerializebreaking_happened() { return breaking_happenedSpecified; }
        private void Resetbreaking_happened() { breaking_happenedSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
