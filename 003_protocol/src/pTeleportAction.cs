/*
 * Defines a protobuf-net message for a teleport request: an optional target chunk position, a
 * target user id, and three flags. Each scalar is held in a nullable backing field so that "never
 * set" is distinct from a default value. The public getter falls back to the default, and the
 * matching Specified property reports or toggles presence. The ShouldSerialize and Reset methods
 * tie that presence into serialization. Field number 3 is not declared here, and unknown data is
 * kept in the extension object.
 */
namespace protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pTeleportAction")]
    public class pTeleportAction : global::ProtoBuf.IExtensible
    {
        public pTeleportAction() {}
        
        /// <summary>
        /// Null means absent. The DefaultValue(null) attribute marks null as the default, so an
        /// unset position is not written.
        /// </summary>
        private pChunkPosition _target_chunk_position = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target_chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChunkPosition target_chunk_position
        {
            get { return _target_chunk_position; }
            set { _target_chunk_position = value; }
        }
        /// <summary>
        /// Null here means the id was never set, which lets the serializer leave field 2 out
        /// instead of writing 0.
        /// </summary>
        private long? _target_user_id;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative id takes the full ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target_user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long target_user_id
        {
            // An unset id reads as 0, so callers who must tell "absent" from 0 have to check
            // target_user_idSpecified.
            get { return _target_user_id ?? default(long); }
            set { _target_user_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool target_user_idSpecified
        {
            get { return _target_user_id != null; }
            set
            {
                // Presence changes only when the requested state differs from the current one.
                // Setting true on an unset field stores the getter's default, here 0. Setting
                // false clears the field to null. Setting true on a set field keeps its value.
                if (value == (_target_user_id == null))
                    _target_user_id = value ? this.target_user_id : (long?)null;
            }
        }
        /// <summary>
        /// The serializer calls this by name and writes field 2 only when a value is present.
        /// </summary>
        private bool ShouldSerializetarget_user_id() { return target_user_idSpecified; }
        /// <summary>
        /// Clearing presence makes the getter return 0 again and drops the field from output.
        /// </summary>
        private void Resettarget_user_id() { target_user_idSpecified = false; }

        private bool? _needs_writable_chunk;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"needs_writable_chunk", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool needs_writable_chunk
        {
            // An unset flag reads as false, matching an explicit false except through
            // needs_writable_chunkSpecified.
            get { return _needs_writable_chunk ?? default(bool); }
            set { _needs_writable_chunk = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool needs_writable_chunkSpecified
        {
            get { return _needs_writable_chunk != null; }
            set
            {
                if (value == (_needs_writable_chunk == null))
                    _needs_writable_chunk = value ? this.needs_writable_chunk : (bool?)null;
            }
        }
        private bool ShouldSerializeneeds_writable_chunk() { return needs_writable_chunkSpecified; }
        private void Resetneeds_writable_chunk() { needs_writable_chunkSpecified = false; }

        private bool? _ignores_time_limit;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ignores_time_limit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ignores_time_limit
        {
            get { return _ignores_time_limit ?? default(bool); }
            set { _ignores_time_limit = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ignores_time_limitSpecified
        {
            get { return _ignores_time_limit != null; }
            set
            {
                if (value == (_ignores_time_limit == null))
                    _ignores_time_limit = value ? this.ignores_time_limit : (bool?)null;
            }
        }
        private bool ShouldSerializeignores_time_limit() { return ignores_time_limitSpecified; }
        private void Resetignores_time_limit() { ignores_time_limitSpecified = false; }

        private bool? _to_home;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"to_home", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool to_home
        {
            // Like the other flags, to_home is only written when to_homeSpecified is true.
            get { return _to_home ?? default(bool); }
            set { _to_home = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool to_homeSpecified
        {
            get { return _to_home != null; }
            set
            {
                if (value == (_to_home == null))
                    _to_home = value ? this.to_home : (bool?)null;
            }
        }
        private bool ShouldSerializeto_home() { return to_homeSpecified; }
        private void Resetto_home() { to_homeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extension storage is created lazily, only when createIfMissing is true, and holds fields
        /// this class does not declare.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
