#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Uses the item in hand on a block.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pApplyItemToBlockAction")]
    public class pApplyItemToBlockAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required here, unlike the entity action, where the chunk position may be left out.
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

        /// <summary>
        /// Nullable backing, so "not sent" stays apart from 0. The getter gives 0 in both cases;
        /// block_tdlSpecified tells them apart.
        /// </summary>
        private int? _block_tdl;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"block_tdl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int block_tdl
        {
            get { return _block_tdl ?? default(int); }
            set { _block_tdl = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool block_tdlSpecified
        {
            get { return _block_tdl != null; }
            // Setting true on an absent field stores 0; setting false drops the value even if one
            // was set. When the state already matches, nothing changes.
            set { if (value == (_block_tdl == null)) _block_tdl = value ? this.block_tdl : (int?)null; }
        }
        /// <summary>
        /// protobuf-net calls these by name pattern to decide whether to write the field and to
        /// clear it.
        /// </summary>
        private bool ShouldSerializeblock_tdl() { return block_tdlSpecified; }
        private void Resetblock_tdl() { block_tdlSpecified = false; }

        /// <summary>
        /// Optional and null by default; with no item, field 4 is not written.
        /// </summary>
        private pItem _item = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pItem item
        {
            get { return _item; }
            set { _item = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
