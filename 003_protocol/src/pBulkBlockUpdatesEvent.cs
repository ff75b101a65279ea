#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A chunk's block updates start or stop coming in bulk.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pBulkBlockUpdatesEvent")]
    public class pBulkBlockUpdatesEvent : global::ProtoBuf.IExtensible
    {
        private pChunkPosition _chunk_position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pChunkPosition chunk_position
        {
            get { return _chunk_position; }
            set { _chunk_position = value; }
        }

        /// <summary>
        /// The nullable backing field records whether is_stopped was sent. When it is unset, the
        /// property reads false, the same as an explicit false.
        /// </summary>
        private bool? _is_stopped;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"is_stopped", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_stopped
        {
            get { return _is_stopped ?? default(bool); }
            set { _is_stopped = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_stoppedSpecified
        {
            get { return _is_stopped != null; }
            // Setting true on an unset field stores false, and setting false clears it back to
            // unsent. Any other combination leaves the field as it is.
            set { if (value == (_is_stopped == null)) _is_stopped = value ? this.is_stopped : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net writes field 2 only when this returns true, so a plain false that was never
        /// assigned is not sent.
        /// </summary>
        private bool ShouldSerializeis_stopped() { return is_stoppedSpecified; }
        private void Resetis_stopped() { is_stoppedSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
