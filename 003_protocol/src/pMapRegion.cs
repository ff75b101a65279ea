#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A region of the map for the regions map.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMapRegion")]
    public class pMapRegion : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means the field was absent on the wire. The getter turns that into 0, so only
        /// template_idSpecified can tell an absent id from a sent 0.
        /// </summary>
        private int? _template_id;
        /// <summary>
        /// TwosComplement is a plain varint. 300 takes two bytes, but any negative id takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int template_id
        {
            get { return _template_id ?? default(int); }
            set { _template_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool template_idSpecified
        {
            get { return _template_id != null; }
            // This acts only when the flag changes state. Setting true on an absent id stores 0,
            // the getter's fallback. Setting false clears the id. Setting true on a present id
            // keeps its value.
            set { if (value == (_template_id == null)) _template_id = value ? this.template_id : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerialize and Reset methods by this name pattern. Renaming the
        /// property alone cuts them off, even though they look unused.
        /// </summary>
        private bool ShouldSerializetemplate_id() { return template_idSpecified; }
        private void Resettemplate_id() { template_idSpecified = false; }

        private pChunkPosition _center = null;
        /// <summary>
        /// A null center is not written, and it reads back as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"center", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChunkPosition center
        {
            get { return _center; }
            set { _center = value; }
        }

        private int? _players_count;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"players_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int players_count
        {
            get { return _players_count ?? default(int); }
            set { _players_count = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool players_countSpecified
        {
            get { return _players_count != null; }
            set { if (value == (_players_count == null)) _players_count = value ? this.players_count : (int?)null; }
        }
        private bool ShouldSerializeplayers_count() { return players_countSpecified; }
        private void Resetplayers_count() { players_countSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
