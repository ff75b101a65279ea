#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Picks up an item entity.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPickItemAction")]
    public class pPickItemAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Optional message field. Null means not sent, and DefaultValue(null) marks null as the
        /// default.
        /// </summary>
        private pChunkPosition _chunk_position = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChunkPosition chunk_position
        {
            get { return _chunk_position; }
            set { _chunk_position = value; }
        }

        private long _entity_id;
        /// <summary>
        /// Required, so an entity_id of 0 is sent as a real id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long entity_id
        {
            get { return _entity_id; }
            set { _entity_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
