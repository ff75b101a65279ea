/*
 * Holds a required room id and chunk position, with an optional is_final flag, as a protobuf
 * message. The flag lives in a nullable field. Its Specified property and ShouldSerialize method
 * let protobuf-net leave it out when unset, while the getter reports false in that case.
 */
namespace protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pUploadChunkSucceededEvent")]
    public class pUploadChunkSucceededEvent : global::ProtoBuf.IExtensible {
        private long _room_id;
        /// <summary>
        /// A reference type with no default, so position is null on a new instance until assigned.
        /// </summary>
        private pChunkPosition _position;
        private bool? _is_final;

        public pUploadChunkSucceededEvent() 
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pChunkPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_final", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_final
        {
            get { return _is_final ?? default(bool); }
            set { _is_final = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_finalSpecified
        {
            get { return this._is_final != null; }
            // Setting true when absent stores false as an explicit value, and setting false when
            // present clears it. Otherwise nothing changes.
            set { if (value == (this._is_final == null)) this._is_final = value ? this.is_final : (bool?)null; }
        }
        private bool ShouldSerializeis_final() { return is_finalSpecified; }
        private void Resetis_final() { is_finalSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
