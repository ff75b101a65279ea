#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A zone of a room where players appear, by language.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pSpawnZone")]
    public class pSpawnZone : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means the name was never set or was cleared. The getter hides this by returning an
        /// empty string.
        /// </summary>
        private string _name;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name ?? ""; }
            set { _name = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nameSpecified
        {
            get { return _name != null; }
            // This only acts when presence changes. Setting true on an unset name stores an empty
            // string, and setting false drops the value.
            set { if (value == (_name == null)) _name = value ? this.name : (string)null; }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        /// <summary>
        /// Null is the default and is not written. There is no Specified pair, so absence is just
        /// null.
        /// </summary>
        private pChunkPosition _center = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"center", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChunkPosition center
        {
            get { return _center; }
            set { _center = value; }
        }

        /// <summary>
        /// Nullable so that a sent false differs from no value. is_forced reads false either way,
        /// and is_forcedSpecified tells the two apart.
        /// </summary>
        private bool? _is_forced;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"is_forced", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_forced
        {
            get { return _is_forced ?? default(bool); }
            set { _is_forced = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_forcedSpecified
        {
            get { return _is_forced != null; }
            set { if (value == (_is_forced == null)) _is_forced = value ? this.is_forced : (bool?)null; }
        }
        private bool ShouldSerializeis_forced() { return is_forcedSpecified; }
        private void Resetis_forced() { is_forcedSpecified = false; }

        /// <summary>
        /// Read-only. Deserializing appends to this list in wire order and keeps duplicates.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _language = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(4, Name = @"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> language
        {
            get { return _language; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
