#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Names a rented chunk.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pSetChunkTitleAction")]
    public class pSetChunkTitleAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required. The getter returns null until a position is assigned.
        /// </summary>
        private pChunkPosition _chunk_position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pChunkPosition chunk_position
        {
            get { return _chunk_position; }
            set { _chunk_position = value; }
        }

        /// <summary>
        /// Required here, while pRentedChunk.title is optional with a "" fallback. This getter
        /// returns null when unset.
        /// </summary>
        private string _title;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
