#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A block was put or broken.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPutBlockEvent")]
    public class pPutBlockEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required and starts null. Nothing builds a default chunk position, so the sender must
        /// assign one.
        /// </summary>
        private pChunkPosition _chunk_position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pChunkPosition chunk_position
        {
            get { return _chunk_position; }
            set { _chunk_position = value; }
        }

        private int _block_index;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"block_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int block_index
        {
            get { return _block_index; }
            set { _block_index = value; }
        }

        private int _block_tdl;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"block_tdl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int block_tdl
        {
            get { return _block_tdl; }
            set { _block_tdl = value; }
        }

        /// <summary>
        /// Optional. Unset reads as 0 through user_id, so only user_idSpecified says whether an id
        /// came with the event.
        /// </summary>
        private long? _user_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id ?? default(long); }
            set { _user_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool user_idSpecified
        {
            get { return _user_id != null; }
            // Turning it on while unset stores 0. Turning it off clears the value and drops it
            // from the output.
            set { if (value == (_user_id == null)) _user_id = value ? this.user_id : (long?)null; }
        }
        /// <summary>
        /// protobuf-net finds this method by name to decide whether to write user_id, so renaming
        /// the member means renaming this too.
        /// </summary>
        private bool ShouldSerializeuser_id() { return user_idSpecified; }
        private void Resetuser_id() { user_idSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
