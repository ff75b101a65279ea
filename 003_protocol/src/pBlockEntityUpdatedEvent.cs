#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A block entity changed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pBlockEntityUpdatedEvent")]
    public class pBlockEntityUpdatedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field 1 is required and holds the whole changed entity.
        /// </summary>
        private pBlockEntity _entity;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"entity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pBlockEntity entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
