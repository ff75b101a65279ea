#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A block entity the player opened.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pBlockEntityOpenedEvent")]
    public class pBlockEntityOpenedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field 1 is required: the entity as it was opened.
        /// </summary>
        private pBlockEntity _block_entity;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"block_entity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pBlockEntity block_entity
        {
            get { return _block_entity; }
            set { _block_entity = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
