#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Opens a block entity.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pOpenBlockEntityAction")]
    public class pOpenBlockEntityAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both fields are required and carry no Specified flag, so a block_index of 0 is always
        /// sent as a real index.
        /// </summary>
        private pChunkPosition _chunk_position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pChunkPosition chunk_position
        {
            get { return _chunk_position; }
            set { _chunk_position = value; }
        }

        private int _block_index;
        /// <summary>
        /// TwosComplement is a plain varint, so a negative index takes 10 bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"block_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int block_index
        {
            get { return _block_index; }
            set { _block_index = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
