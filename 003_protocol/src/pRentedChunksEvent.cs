#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The chunks the player rents.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRentedChunksEvent")]
    public class pRentedChunksEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Read-only and never null; deserializing adds to it. An empty list writes nothing, so no
        /// chunks and an absent field arrive the same.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pRentedChunk> _rented_chunks = new global::System.Collections.Generic.List<pRentedChunk>();
        [global::ProtoBuf.ProtoMember(1, Name = @"rented_chunks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pRentedChunk> rented_chunks
        {
            get { return _rented_chunks; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
