#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Position of a chunk on the map, in chunks.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pChunkPosition")]
    public class pChunkPosition : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both coordinates are required, so the origin chunk (0, 0) still sends both fields. A
        /// negative coordinate, for example -3, takes ten bytes as a plain varint.
        /// </summary>
        private int _x;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int x
        {
            get { return _x; }
            set { _x = value; }
        }

        /// <summary>
        /// z is the second horizontal axis and is paired with x. There is no vertical component.
        /// </summary>
        private int _z;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int z
        {
            get { return _z; }
            set { _z = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
