#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An entity took damage.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pEntityDamagedEvent")]
    public class pEntityDamagedEvent : global::ProtoBuf.IExtensible
    {
        private long _entity_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long entity_id
        {
            get { return _entity_id; }
            set { _entity_id = value; }
        }

        /// <summary>
        /// Null means field 2 was absent, but the getter hides that by returning 0. Check the
        /// Specified flag before treating 0 as an id.
        /// </summary>
        private long? _attacker_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"attacker_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long attacker_id
        {
            get { return _attacker_id ?? default(long); }
            set { _attacker_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool attacker_idSpecified
        {
            get { return _attacker_id != null; }
            // Acts only when the flag changes. Setting it true on an absent value stores 0, which
            // is then sent; setting it false drops the value.
            set { if (value == (_attacker_id == null)) _attacker_id = value ? this.attacker_id : (long?)null; }
        }
        /// <summary>
        /// protobuf-net finds this by name to decide whether to write the field, so its name must
        /// follow the property's.
        /// </summary>
        private bool ShouldSerializeattacker_id() { return attacker_idSpecified; }
        private void Resetattacker_id() { attacker_idSpecified = false; }

        private bool? _isFatal;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isFatal", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isFatal
        {
            get { return _isFatal ?? default(bool); }
            set { _isFatal = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool isFatalSpecified
        {
            get { return _isFatal != null; }
            set { if (value == (_isFatal == null)) _isFatal = value ? this.isFatal : (bool?)null; }
        }
        private bool ShouldSerializeisFatal() { return isFatalSpecified; }
        private void ResetisFatal() { isFatalSpecified = false; }

        /// <summary>
        /// Absent reads back as the enum's zero member; damage_typeSpecified tells that apart from
        /// an explicit zero.
        /// </summary>
        private pDamageType? _damage_type;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"damage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pDamageType damage_type
        {
            get { return _damage_type ?? default(pDamageType); }
            set { _damage_type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool damage_typeSpecified
        {
            get { return _damage_type != null; }
            set { if (value == (_damage_type == null)) _damage_type = value ? this.damage_type : (pDamageType?)null; }
        }
        private bool ShouldSerializedamage_type() { return damage_typeSpecified; }
        private void Resetdamage_type() { damage_typeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
