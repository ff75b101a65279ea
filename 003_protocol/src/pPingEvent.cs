/*
 * Holds three optional signed 64-bit times for a ping exchange as a protobuf-net message. Each
 * value sits in a nullable field so that "never set" differs from zero. The getter hides the null
 * as 0, the Specified property exposes whether a value is present, and the ShouldSerialize method
 * lets protobuf-net skip unset fields when writing.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPingEvent")]
    public class pPingEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means absent; any assignment through client_time, even 0, marks the field as
        /// present.
        /// </summary>
        private long? _client_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"client_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long client_time
        {
            get { return _client_time ?? default(long); }
            set { _client_time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool client_timeSpecified
        {
            get { return _client_time != null; }
            // Acts only when the requested state differs from the current one: true on an unset
            // field stores 0 (the getter's fallback), and false on a set field clears it back to
            // null; repeating the current state changes nothing.
            set { if (value == (_client_time == null)) _client_time = value ? this.client_time : (long?)null; }
        }
        /// <summary>
        /// protobuf-net calls this by naming convention before writing field 1, so an unset value
        /// is left off the wire rather than sent as 0.
        /// </summary>
        private bool ShouldSerializeclient_time() { return client_timeSpecified; }
        /// <summary>
        /// Found by naming convention; returns the field to the absent state.
        /// </summary>
        private void Resetclient_time() { client_timeSpecified = false; }

        private long? _server_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long server_time
        {
            get { return _server_time ?? default(long); }
            set { _server_time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool server_timeSpecified
        {
            get { return _server_time != null; }
            set { if (value == (_server_time == null)) _server_time = value ? this.server_time : (long?)null; }
        }
        private bool ShouldSerializeserver_time() { return server_timeSpecified; }
        private void Resetserver_time() { server_timeSpecified = false; }

        private long? _ticks_offset;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative offset takes the full ten bytes;
        /// changing the format would change the bytes that readers expect.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ticks_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long ticks_offset
        {
            get { return _ticks_offset ?? default(long); }
            set { _ticks_offset = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ticks_offsetSpecified
        {
            get { return _ticks_offset != null; }
            set { if (value == (_ticks_offset == null)) _ticks_offset = value ? this.ticks_offset : (long?)null; }
        }
        private bool ShouldSerializeticks_offset() { return ticks_offsetSpecified; }
        private void Resetticks_offset() { ticks_offsetSpecified = false; }
        /// <summary>
        /// Holds wire fields this contract does not declare, created on demand when createIfMissing
        /// is true, so they survive a read and write cycle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
