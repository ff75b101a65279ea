#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Moves an inventory item to or from an armour slot.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pChangeArmorAction")]
    public class pChangeArmorAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// source_slot is the only field. Being required, slot 0 is still written, so a receiver
        /// can tell it from an empty message.
        /// </summary>
        private int _source_slot;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"source_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int source_slot
        {
            get { return _source_slot; }
            set { _source_slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
