#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A splash potion burst.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pSplashEvent")]
    public class pSplashEvent : global::ProtoBuf.IExtensible
    {
        private pMapPosition _position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pMapPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        private int? _potion_metadata;
        /// <summary>
        /// Sent as a plain varint. A value of 5 takes one byte, but a negative value such as -1
        /// takes ten, because it is sign-extended to 64 bits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"potion_metadata", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int potion_metadata
        {
            get { return _potion_metadata ?? default(int); }
            set { _potion_metadata = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool potion_metadataSpecified
        {
            // False means no value was received. potion_metadata then reads 0, the same as a sent
            // 0.
            get { return _potion_metadata != null; }
            set { if (value == (_potion_metadata == null)) _potion_metadata = value ? this.potion_metadata : (int?)null; }
        }
        private bool ShouldSerializepotion_metadata() { return potion_metadataSpecified; }
        private void Resetpotion_metadata() { potion_metadataSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
