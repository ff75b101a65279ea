#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Sets the inventory slots on the hotbar.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pUpdateHotbarAction")]
    public class pUpdateHotbarAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Not packed, so each slot is its own tag and varint: slot 3 takes two bytes. Order and
        /// duplicates are kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _hotbar = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"hotbar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> hotbar
        {
            get { return _hotbar; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
