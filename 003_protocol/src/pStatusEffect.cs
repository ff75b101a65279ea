#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A status effect on a player or a mob and the ticks it has left.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pStatusEffect")]
    public class pStatusEffect : global::ProtoBuf.IExtensible
    {
        private pStatusEffectType _type;
        /// <summary>
        /// Required, so it is written even when it holds the enum's zero value, as its number in a
        /// varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pStatusEffectType type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// An absent level reads as 0. levelSpecified says whether that 0 came on the wire or is
        /// just the default.
        /// </summary>
        private int? _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level ?? default(int); }
            set { _level = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool levelSpecified
        {
            get { return _level != null; }
            set { if (value == (_level == null)) _level = value ? this.level : (int?)null; }
        }
        private bool ShouldSerializelevel() { return levelSpecified; }
        private void Resetlevel() { levelSpecified = false; }

        /// <summary>
        /// Same rule as level. A negative count such as -1 takes ten bytes as a varint, while 20
        /// takes one.
        /// </summary>
        private int? _ticks_left;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ticks_left", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ticks_left
        {
            get { return _ticks_left ?? default(int); }
            set { _ticks_left = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ticks_leftSpecified
        {
            get { return _ticks_left != null; }
            // Setting false drops a sent value, so it is no longer written. Setting true on an
            // unset field stores 0.
            set { if (value == (_ticks_left == null)) _ticks_left = value ? this.ticks_left : (int?)null; }
        }
        private bool ShouldSerializeticks_left() { return ticks_leftSpecified; }
        private void Resetticks_left() { ticks_leftSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
