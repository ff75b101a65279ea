#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An entity on the map other than a player: a mob, an item, a projectile, a lightning.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMapEntity")]
    public class pMapEntity : global::ProtoBuf.IExtensible
    {
        private long _entity_id;
        /// <summary>
        /// Required, so it is written on every message, even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long entity_id
        {
            get { return _entity_id; }
            set { _entity_id = value; }
        }

        /// <summary>
        /// Optional enum. When it is absent the getter returns the enum's zero value, so check
        /// typeSpecified before trusting type.
        /// </summary>
        private pMapEntityType? _type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pMapEntityType type
        {
            get { return _type ?? default(pMapEntityType); }
            set { _type = value; }
        }
        /// <summary>
        /// Every optional scalar in this class follows the same pattern. The nullable field records
        /// presence, this flag exposes it, and XmlIgnore and Browsable(false) keep it out of XML
        /// output and property grids.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool typeSpecified
        {
            get { return _type != null; }
            // true on an unset field pins the default value so it is sent. false clears a set
            // value. A call matching the current state is a no-op.
            set { if (value == (_type == null)) _type = value ? this.type : (pMapEntityType?)null; }
        }
        /// <summary>
        /// protobuf-net calls ShouldSerialize* to decide whether to write the member. Only values
        /// that were assigned, or pinned through the flag, reach the wire.
        /// </summary>
        private bool ShouldSerializetype() { return typeSpecified; }
        private void Resettype() { typeSpecified = false; }

        /// <summary>
        /// Nested messages have no Specified flag. Null alone means the member was not sent and is
        /// not written.
        /// </summary>
        private pMapPosition _position = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// item_entity and projectile_entity are independent optional members. The class does not
        /// tie either of them to type.
        /// </summary>
        private pItemEntity _item_entity = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"item_entity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pItemEntity item_entity
        {
            get { return _item_entity; }
            set { _item_entity = value; }
        }

        private pProjectileEntity _projectile_entity = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"projectile_entity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pProjectileEntity projectile_entity
        {
            get { return _projectile_entity; }
            set { _projectile_entity = value; }
        }

        /// <summary>
        /// Optional varint. Negative ints are sign-extended to 64 bits, so metadata = -1 costs 11
        /// bytes with its key, while metadata = 1 costs 2.
        /// </summary>
        private int? _metadata;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"metadata", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int metadata
        {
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

        /// <summary>
        /// Reads 0 when absent. Use colorSpecified to tell that apart from an explicit 0.
        /// </summary>
        private int? _color;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int color
        {
            get { return _color ?? default(int); }
            set { _color = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool colorSpecified
        {
            get { return _color != null; }
            set { if (value == (_color == null)) _color = value ? this.color : (int?)null; }
        }
        private bool ShouldSerializecolor() { return colorSpecified; }
        private void Resetcolor() { colorSpecified = false; }

        /// <summary>
        /// Same presence rule: maturity reads 0 whether it was sent as 0 or not sent at all.
        /// </summary>
        private int? _maturity;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"maturity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maturity
        {
            get { return _maturity ?? default(int); }
            set { _maturity = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool maturitySpecified
        {
            get { return _maturity != null; }
            set { if (value == (_maturity == null)) _maturity = value ? this.maturity : (int?)null; }
        }
        private bool ShouldSerializematurity() { return maturitySpecified; }
        private void Resetmaturity() { maturitySpecified = false; }

        /// <summary>
        /// born_at and mature_at are 64-bit varints. An unset time reads 0, so only the Specified
        /// flags separate "not sent" from a stored 0.
        /// </summary>
        private long? _born_at;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"born_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long born_at
        {
            get { return _born_at ?? default(long); }
            set { _born_at = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool born_atSpecified
        {
            get { return _born_at != null; }
            set { if (value == (_born_at == null)) _born_at = value ? this.born_at : (long?)null; }
        }
        private bool ShouldSerializeborn_at() { return born_atSpecified; }
        private void Resetborn_at() { born_atSpecified = false; }

        private long? _mature_at;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"mature_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long mature_at
        {
            get { return _mature_at ?? default(long); }
            set { _mature_at = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool mature_atSpecified
        {
            get { return _mature_at != null; }
            set { if (value == (_mature_at == null)) _mature_at = value ? this.mature_at : (long?)null; }
        }
        private bool ShouldSerializemature_at() { return mature_atSpecified; }
        private void Resetmature_at() { mature_atSpecified = false; }

        /// <summary>
        /// Optional enum like type. The getter falls back to the enum's zero value when the field
        /// is absent.
        /// </summary>
        private pMobAnimation? _mob_animation;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"mob_animation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pMobAnimation mob_animation
        {
            get { return _mob_animation ?? default(pMobAnimation); }
            set { _mob_animation = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool mob_animationSpecified
        {
            get { return _mob_animation != null; }
            set { if (value == (_mob_animation == null)) _mob_animation = value ? this.mob_animation : (pMobAnimation?)null; }
        }
        private bool ShouldSerializemob_animation() { return mob_animationSpecified; }
        private void Resetmob_animation() { mob_animationSpecified = false; }

        /// <summary>
        /// owner_id reads 0 when absent. Check owner_idSpecified rather than comparing with 0.
        /// </summary>
        private long? _owner_id;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"owner_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long owner_id
        {
            get { return _owner_id ?? default(long); }
            set { _owner_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool owner_idSpecified
        {
            get { return _owner_id != null; }
            set { if (value == (_owner_id == null)) _owner_id = value ? this.owner_id : (long?)null; }
        }
        private bool ShouldSerializeowner_id() { return owner_idSpecified; }
        private void Resetowner_id() { owner_idSpecified = false; }

        /// <summary>
        /// Each flag has three wire states: unset, false and true. Assigning false still sends the
        /// field. Set is_burningSpecified to false to leave it out.
        /// </summary>
        private bool? _is_burning;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"is_burning", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_burning
        {
            get { return _is_burning ?? default(bool); }
            set { _is_burning = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_burningSpecified
        {
            get { return _is_burning != null; }
            set { if (value == (_is_burning == null)) _is_burning = value ? this.is_burning : (bool?)null; }
        }
        private bool ShouldSerializeis_burning() { return is_burningSpecified; }
        private void Resetis_burning() { is_burningSpecified = false; }

        private bool? _is_charged;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"is_charged", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_charged
        {
            get { return _is_charged ?? default(bool); }
            set { _is_charged = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_chargedSpecified
        {
            get { return _is_charged != null; }
            set { if (value == (_is_charged == null)) _is_charged = value ? this.is_charged : (bool?)null; }
        }
        private bool ShouldSerializeis_charged() { return is_chargedSpecified; }
        private void Resetis_charged() { is_chargedSpecified = false; }

        private bool? _is_hungry;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"is_hungry", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_hungry
        {
            get { return _is_hungry ?? default(bool); }
            set { _is_hungry = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_hungrySpecified
        {
            get { return _is_hungry != null; }
            set { if (value == (_is_hungry == null)) _is_hungry = value ? this.is_hungry : (bool?)null; }
        }
        private bool ShouldSerializeis_hungry() { return is_hungrySpecified; }
        private void Resetis_hungry() { is_hungrySpecified = false; }

        /// <summary>
        /// From field 16 on, each key takes two bytes, because 16 shifted left by three is 128, one
        /// past a single varint byte. Fields 1 to 15 need only one.
        /// </summary>
        private bool? _is_in_love;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"is_in_love", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_in_love
        {
            get { return _is_in_love ?? default(bool); }
            set { _is_in_love = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_in_loveSpecified
        {
            get { return _is_in_love != null; }
            set { if (value == (_is_in_love == null)) _is_in_love = value ? this.is_in_love : (bool?)null; }
        }
        private bool ShouldSerializeis_in_love() { return is_in_loveSpecified; }
        private void Resetis_in_love() { is_in_loveSpecified = false; }

        private bool? _is_sheared;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"is_sheared", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_sheared
        {
            get { return _is_sheared ?? default(bool); }
            set { _is_sheared = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_shearedSpecified
        {
            get { return _is_sheared != null; }
            set { if (value == (_is_sheared == null)) _is_sheared = value ? this.is_sheared : (bool?)null; }
        }
        private bool ShouldSerializeis_sheared() { return is_shearedSpecified; }
        private void Resetis_sheared() { is_shearedSpecified = false; }

        /// <summary>
        /// Same three-state rule. An unsent has_attack_target reads false, the same as an explicit
        /// false.
        /// </summary>
        private bool? _has_attack_target;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"has_attack_target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool has_attack_target
        {
            get { return _has_attack_target ?? default(bool); }
            set { _has_attack_target = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool has_attack_targetSpecified
        {
            get { return _has_attack_target != null; }
            set { if (value == (_has_attack_target == null)) _has_attack_target = value ? this.has_attack_target : (bool?)null; }
        }
        private bool ShouldSerializehas_attack_target() { return has_attack_targetSpecified; }
        private void Resethas_attack_target() { has_attack_targetSpecified = false; }

        /// <summary>
        /// inventory, status_effects and lightning are null whenever they were not sent.
        /// </summary>
        private pInventory _inventory = null;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"inventory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pInventory inventory
        {
            get { return _inventory; }
            set { _inventory = value; }
        }

        private pStatusEffects _status_effects = null;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"status_effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pStatusEffects status_effects
        {
            get { return _status_effects; }
            set { _status_effects = value; }
        }

        private pLightning _lightning = null;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"lightning", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pLightning lightning
        {
            get { return _lightning; }
            set { _lightning = value; }
        }

        /// <summary>
        /// Reads 0 when absent. shop_idSpecified separates a missing shop from an explicit 0.
        /// </summary>
        private int? _shop_id;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shop_id
        {
            get { return _shop_id ?? default(int); }
            set { _shop_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool shop_idSpecified
        {
            get { return _shop_id != null; }
            set { if (value == (_shop_id == null)) _shop_id = value ? this.shop_id : (int?)null; }
        }
        private bool ShouldSerializeshop_id() { return shop_idSpecified; }
        private void Resetshop_id() { shop_idSpecified = false; }

        /// <summary>
        /// Holds unknown fields so a round trip keeps them. It is allocated only when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
