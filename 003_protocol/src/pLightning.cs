#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A lightning strike.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pLightning")]
    public class pLightning : global::ProtoBuf.IExtensible
    {
        private int? _strikes_count;
        /// <summary>
        /// Absent reads as 0; strikes_countSpecified tells that apart from a sent 0. Negative
        /// values are not rejected here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"strikes_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int strikes_count
        {
            get { return _strikes_count ?? default(int); }
            set { _strikes_count = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool strikes_countSpecified
        {
            get { return _strikes_count != null; }
            set { if (value == (_strikes_count == null)) _strikes_count = value ? this.strikes_count : (int?)null; }
        }
        private bool ShouldSerializestrikes_count() { return strikes_countSpecified; }
        private void Resetstrikes_count() { strikes_countSpecified = false; }

        private int? _ttl;
        /// <summary>
        /// No unit is fixed by this class. Absent reads as 0, so check ttlSpecified before using a
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ttl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ttl
        {
            get { return _ttl ?? default(int); }
            set { _ttl = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ttlSpecified
        {
            get { return _ttl != null; }
            // Setting true on an absent ttl stores 0 and then sends it; setting false drops it
            // from the wire.
            set { if (value == (_ttl == null)) _ttl = value ? this.ttl : (int?)null; }
        }
        private bool ShouldSerializettl() { return ttlSpecified; }
        private void Resetttl() { ttlSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
