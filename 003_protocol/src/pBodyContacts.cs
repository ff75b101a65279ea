#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// What a moving player's body touches.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pBodyContacts")]
    public class pBodyContacts : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each flag uses a nullable backing, so a field that was not sent stays apart from false.
        /// The getter reads false in both cases; only the Specified member tells them apart.
        /// </summary>
        private bool? _in_water;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"in_water", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool in_water
        {
            get { return _in_water ?? default(bool); }
            set { _in_water = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool in_waterSpecified
        {
            get { return _in_water != null; }
            // Example: on an absent field, setting in_waterSpecified to true stores false and
            // marks it sent. Setting it to false removes the value even if true was stored.
            set { if (value == (_in_water == null)) _in_water = value ? this.in_water : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net finds these by name: ShouldSerialize decides whether field 1 is written,
        /// and Reset clears it.
        /// </summary>
        private bool ShouldSerializein_water() { return in_waterSpecified; }
        private void Resetin_water() { in_waterSpecified = false; }

        /// <summary>
        /// Field numbers 1 to 6 are the wire ids; renumbering any of them breaks messages from the
        /// other side.
        /// </summary>
        private bool? _head_in_water;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"head_in_water", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool head_in_water
        {
            get { return _head_in_water ?? default(bool); }
            set { _head_in_water = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool head_in_waterSpecified
        {
            get { return _head_in_water != null; }
            set { if (value == (_head_in_water == null)) _head_in_water = value ? this.head_in_water : (bool?)null; }
        }
        private bool ShouldSerializehead_in_water() { return head_in_waterSpecified; }
        private void Resethead_in_water() { head_in_waterSpecified = false; }

        /// <summary>
        /// Same pattern as in_water: absent reads false and is not written.
        /// </summary>
        private bool? _in_lava;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"in_lava", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool in_lava
        {
            get { return _in_lava ?? default(bool); }
            set { _in_lava = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool in_lavaSpecified
        {
            get { return _in_lava != null; }
            set { if (value == (_in_lava == null)) _in_lava = value ? this.in_lava : (bool?)null; }
        }
        private bool ShouldSerializein_lava() { return in_lavaSpecified; }
        private void Resetin_lava() { in_lavaSpecified = false; }

        private bool? _in_fire;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"in_fire", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool in_fire
        {
            get { return _in_fire ?? default(bool); }
            set { _in_fire = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool in_fireSpecified
        {
            get { return _in_fire != null; }
            set { if (value == (_in_fire == null)) _in_fire = value ? this.in_fire : (bool?)null; }
        }
        private bool ShouldSerializein_fire() { return in_fireSpecified; }
        private void Resetin_fire() { in_fireSpecified = false; }

        private bool? _touches_cactus;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"touches_cactus", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool touches_cactus
        {
            get { return _touches_cactus ?? default(bool); }
            set { _touches_cactus = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool touches_cactusSpecified
        {
            get { return _touches_cactus != null; }
            set { if (value == (_touches_cactus == null)) _touches_cactus = value ? this.touches_cactus : (bool?)null; }
        }
        private bool ShouldSerializetouches_cactus() { return touches_cactusSpecified; }
        private void Resettouches_cactus() { touches_cactusSpecified = false; }

        /// <summary>
        /// Same pattern: absent reads false, and only walledSpecified shows whether it was sent.
        /// </summary>
        private bool? _walled;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"walled", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool walled
        {
            get { return _walled ?? default(bool); }
            set { _walled = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool walledSpecified
        {
            get { return _walled != null; }
            set { if (value == (_walled == null)) _walled = value ? this.walled : (bool?)null; }
        }
        private bool ShouldSerializewalled() { return walledSpecified; }
        private void Resetwalled() { walledSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
