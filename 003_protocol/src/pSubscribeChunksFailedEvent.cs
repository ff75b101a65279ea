#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Subscribing to chunks failed; the chunks that were subscribed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pSubscribeChunksFailedEvent")]
    public class pSubscribeChunksFailedEvent : global::ProtoBuf.IExtensible
    {
        private ActionError _error_code;
        /// <summary>
        /// Required, so the error is written even when it is the enum's zero value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ActionError error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// May be empty. Deserializing into an instance that already holds entries appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pChunkPosition> _subscribed_chunks = new global::System.Collections.Generic.List<pChunkPosition>();
        [global::ProtoBuf.ProtoMember(2, Name = @"subscribed_chunks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pChunkPosition> subscribed_chunks
        {
            get { return _subscribed_chunks; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
