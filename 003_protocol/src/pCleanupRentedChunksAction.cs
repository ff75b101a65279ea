#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Clears rented chunks.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pCleanupRentedChunksAction")]
    public class pCleanupRentedChunksAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list has no setter, so callers fill this instance with Add. If the list is empty,
        /// the message carries no fields at all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pChunkPosition> _chunk_positions = new global::System.Collections.Generic.List<pChunkPosition>();
        [global::ProtoBuf.ProtoMember(1, Name = @"chunk_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pChunkPosition> chunk_positions
        {
            get { return _chunk_positions; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
