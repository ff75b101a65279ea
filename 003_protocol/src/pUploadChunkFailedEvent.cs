/*
 * Holds a required error enum, room id and nested chunk position, plus an optional is_final flag,
 * as a protobuf message. Compared with pUploadChunkSucceededEvent, the error code takes field 1
 * and pushes the shared fields to numbers 2 to 4. The two contracts therefore do not line up field
 * for field on the wire.
 */
namespace protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pUploadChunkFailedEvent")]
    public class pUploadChunkFailedEvent : global::ProtoBuf.IExtensible {
        private ActionError _error_code;
        private long _room_id;
        private pChunkPosition _position;
        private bool? _is_final;

        public pUploadChunkFailedEvent() 
        {
        }

        /// <summary>
        /// TwosComplement stores the enum's integer value as a plain varint, so a negative value
        /// takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ActionError error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pChunkPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_final", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_final
        {
            // An absent flag reads as false, so check is_finalSpecified before treating the value
            // as an explicit false.
            get { return _is_final ?? default(bool); }
            set { _is_final = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_finalSpecified
        {
            get { return this._is_final != null; }
            set { if (value == (this._is_final == null)) this._is_final = value ? this.is_final : (bool?)null; }
        }
        private bool ShouldSerializeis_final() { return is_finalSpecified; }
        private void Resetis_final() { is_finalSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
