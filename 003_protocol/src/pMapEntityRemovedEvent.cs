#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An entity left the map, or was picked up by consumer_id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMapEntityRemovedEvent")]
    public class pMapEntityRemovedEvent : global::ProtoBuf.IExtensible
    {
        private long _id;
        /// <summary>
        /// Required, so it is always written, even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Absent consumer_id reads 0, and per the summary absence marks a plain removal. Test
        /// consumer_idSpecified instead of comparing with 0.
        /// </summary>
        private long? _consumer_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"consumer_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long consumer_id
        {
            get { return _consumer_id ?? default(long); }
            set { _consumer_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool consumer_idSpecified
        {
            get { return _consumer_id != null; }
            set { if (value == (_consumer_id == null)) _consumer_id = value ? this.consumer_id : (long?)null; }
        }
        private bool ShouldSerializeconsumer_id() { return consumer_idSpecified; }
        private void Resetconsumer_id() { consumer_idSpecified = false; }

        /// <summary>
        /// Unknown fields are kept here and written back on re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
