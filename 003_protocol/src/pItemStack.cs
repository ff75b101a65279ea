#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A number of items of one kind.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pItemStack")]
    public class pItemStack : global::ProtoBuf.IExtensible
    {
        private pItem _item = null;
        /// <summary>
        /// Null when absent, and then not written; nothing in this class requires an item.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pItem item
        {
            get { return _item; }
            set { _item = value; }
        }

        private int? _size;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int size
        {
            // Absent size reads as 0, which looks the same as a sent 0 except through
            // sizeSpecified. No range is enforced, so negative values pass through.
            get { return _size ?? default(int); }
            set { _size = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool sizeSpecified
        {
            get { return _size != null; }
            set { if (value == (_size == null)) _size = value ? this.size : (int?)null; }
        }
        private bool ShouldSerializesize() { return sizeSpecified; }
        private void Resetsize() { sizeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
