#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An entity appeared, moved or changed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMapEntityUpdatedEvent")]
    public class pMapEntityUpdatedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required and carries a whole entity. Its unset optional members are not written, so
        /// their Specified flags show which fields this update actually carries.
        /// </summary>
        private pMapEntity _entity;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"entity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pMapEntity entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        /// <summary>
        /// Optional 64-bit varint. It reads 0 when absent, so use timeSpecified to tell it from a
        /// real 0.
        /// </summary>
        private long? _time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long time
        {
            get { return _time ?? default(long); }
            set { _time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timeSpecified
        {
            get { return _time != null; }
            set { if (value == (_time == null)) _time = value ? this.time : (long?)null; }
        }
        private bool ShouldSerializetime() { return timeSpecified; }
        private void Resettime() { timeSpecified = false; }

        /// <summary>
        /// Reads 0 when no source was sent. Check source_entity_idSpecified before treating the
        /// value as an entity id.
        /// </summary>
        private long? _source_entity_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"source_entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long source_entity_id
        {
            get { return _source_entity_id ?? default(long); }
            set { _source_entity_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool source_entity_idSpecified
        {
            get { return _source_entity_id != null; }
            set { if (value == (_source_entity_id == null)) _source_entity_id = value ? this.source_entity_id : (long?)null; }
        }
        private bool ShouldSerializesource_entity_id() { return source_entity_idSpecified; }
        private void Resetsource_entity_id() { source_entity_idSpecified = false; }

        /// <summary>
        /// Reads false both when unset and when sent as false. is_teleportSpecified tells the two
        /// apart.
        /// </summary>
        private bool? _is_teleport;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"is_teleport", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_teleport
        {
            get { return _is_teleport ?? default(bool); }
            set { _is_teleport = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_teleportSpecified
        {
            get { return _is_teleport != null; }
            set { if (value == (_is_teleport == null)) _is_teleport = value ? this.is_teleport : (bool?)null; }
        }
        private bool ShouldSerializeis_teleport() { return is_teleportSpecified; }
        private void Resetis_teleport() { is_teleportSpecified = false; }

        /// <summary>
        /// Unknown fields are stored here and survive a read and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
