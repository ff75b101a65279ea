#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An item kind: its type id, metadata and, for potions, their colour.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pItem")]
    public class pItem : global::ProtoBuf.IExtensible
    {
        private int _type;
        /// <summary>
        /// Required, so the type is written even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int? _metadata;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"metadata", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int metadata
        {
            // Absent metadata reads as 0, the same as a sent 0; metadataSpecified tells them
            // apart.
            get { return _metadata ?? default(int); }
            set { _metadata = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool metadataSpecified
        {
            get { return _metadata != null; }
            set { if (value == (_metadata == null)) _metadata = value ? this.metadata : (int?)null; }
        }
        private bool ShouldSerializemetadata() { return metadataSpecified; }
        private void Resetmetadata() { metadataSpecified = false; }

        private int? _rgb;
        /// <summary>
        /// Plain twos-complement varint, so a value with the top bit set is negative and takes ten
        /// bytes. Absent reads as 0, which is also a valid value, so check rgbSpecified.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"rgb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rgb
        {
            get { return _rgb ?? default(int); }
            set { _rgb = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool rgbSpecified
        {
            get { return _rgb != null; }
            set { if (value == (_rgb == null)) _rgb = value ? this.rgb : (int?)null; }
        }
        private bool ShouldSerializergb() { return rgbSpecified; }
        private void Resetrgb() { rgbSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
