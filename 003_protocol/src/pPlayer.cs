#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A player on the map: the user, the position and the survival state.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPlayer")]
    public class pPlayer : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field numbers 1 to 20 identify each value on the wire; changing or reusing one breaks
        /// reading by the other side. Message fields default to null and are written only when
        /// non-null, so readers must null-check user, position and inventory.
        /// </summary>
        private pUser _user = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUser user
        {
            get { return _user; }
            set { _user = value; }
        }

        private pMapPosition _position = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        private pInventory _inventory = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"inventory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pInventory inventory
        {
            get { return _inventory; }
            set { _inventory = value; }
        }

        private int? _health;
        /// <summary>
        /// TwosComplement is a plain varint, so a negative value takes 10 bytes on the wire. The
        /// same holds for every int and long field below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"health", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int health
        {
            // Unset reads 0, the same as a sent 0. Check healthSpecified to tell them apart. The
            // same holds for every nullable field below.
            get { return _health ?? default(int); }
            set { _health = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool healthSpecified
        {
            get { return _health != null; }
            // Setting true on an unset health stores 0 and sends it. Setting false clears the
            // value so it is not written. Setting the flag to its current state changes nothing.
            set { if (value == (_health == null)) _health = value ? this.health : (int?)null; }
        }
        /// <summary>
        /// The serializer finds ShouldSerialize and Reset methods by name; renaming the property
        /// without them stops unset fields being skipped.
        /// </summary>
        private bool ShouldSerializehealth() { return healthSpecified; }
        private void Resethealth() { healthSpecified = false; }

        private int? _food_points;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"food_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int food_points
        {
            get { return _food_points ?? default(int); }
            set { _food_points = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool food_pointsSpecified
        {
            get { return _food_points != null; }
            set { if (value == (_food_points == null)) _food_points = value ? this.food_points : (int?)null; }
        }
        private bool ShouldSerializefood_points() { return food_pointsSpecified; }
        private void Resetfood_points() { food_pointsSpecified = false; }

        private int? _oxygen_points;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"oxygen_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int oxygen_points
        {
            get { return _oxygen_points ?? default(int); }
            set { _oxygen_points = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool oxygen_pointsSpecified
        {
            get { return _oxygen_points != null; }
            set { if (value == (_oxygen_points == null)) _oxygen_points = value ? this.oxygen_points : (int?)null; }
        }
        private bool ShouldSerializeoxygen_points() { return oxygen_pointsSpecified; }
        private void Resetoxygen_points() { oxygen_pointsSpecified = false; }

        private int? _absorption;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"absorption", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int absorption
        {
            get { return _absorption ?? default(int); }
            set { _absorption = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool absorptionSpecified
        {
            get { return _absorption != null; }
            set { if (value == (_absorption == null)) _absorption = value ? this.absorption : (int?)null; }
        }
        private bool ShouldSerializeabsorption() { return absorptionSpecified; }
        private void Resetabsorption() { absorptionSpecified = false; }

        private int? _armor_points;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"armor_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int armor_points
        {
            get { return _armor_points ?? default(int); }
            set { _armor_points = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool armor_pointsSpecified
        {
            get { return _armor_points != null; }
            set { if (value == (_armor_points == null)) _armor_points = value ? this.armor_points : (int?)null; }
        }
        private bool ShouldSerializearmor_points() { return armor_pointsSpecified; }
        private void Resetarmor_points() { armor_pointsSpecified = false; }

        private int? _hand_slot;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"hand_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hand_slot
        {
            get { return _hand_slot ?? default(int); }
            set { _hand_slot = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool hand_slotSpecified
        {
            get { return _hand_slot != null; }
            set { if (value == (_hand_slot == null)) _hand_slot = value ? this.hand_slot : (int?)null; }
        }
        private bool ShouldSerializehand_slot() { return hand_slotSpecified; }
        private void Resethand_slot() { hand_slotSpecified = false; }

        /// <summary>
        /// Readonly with no setter, so reading appends each element to this list and callers change
        /// it in place. It is not packed, so each entry is written with its own field 10 tag. An
        /// empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _hotbar = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(10, Name = @"hotbar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> hotbar
        {
            get { return _hotbar; }
        }

        private bool? _is_burning;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"is_burning", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_burning
        {
            // Unset reads false, the same as a sent false. is_burningSpecified tells them apart.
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

        private float? _dig_speed;
        /// <summary>
        /// FixedSize writes the float as 4 bytes. Unset reads 0.0f, so check dig_speedSpecified
        /// before using the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"dig_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float dig_speed
        {
            get { return _dig_speed ?? default(float); }
            set { _dig_speed = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dig_speedSpecified
        {
            get { return _dig_speed != null; }
            set { if (value == (_dig_speed == null)) _dig_speed = value ? this.dig_speed : (float?)null; }
        }
        private bool ShouldSerializedig_speed() { return dig_speedSpecified; }
        private void Resetdig_speed() { dig_speedSpecified = false; }

        private float? _max_jump_height;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"max_jump_height", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float max_jump_height
        {
            get { return _max_jump_height ?? default(float); }
            set { _max_jump_height = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool max_jump_heightSpecified
        {
            get { return _max_jump_height != null; }
            set { if (value == (_max_jump_height == null)) _max_jump_height = value ? this.max_jump_height : (float?)null; }
        }
        private bool ShouldSerializemax_jump_height() { return max_jump_heightSpecified; }
        private void Resetmax_jump_height() { max_jump_heightSpecified = false; }

        private float? _movement_speed;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"movement_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float movement_speed
        {
            get { return _movement_speed ?? default(float); }
            set { _movement_speed = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool movement_speedSpecified
        {
            get { return _movement_speed != null; }
            set { if (value == (_movement_speed == null)) _movement_speed = value ? this.movement_speed : (float?)null; }
        }
        private bool ShouldSerializemovement_speed() { return movement_speedSpecified; }
        private void Resetmovement_speed() { movement_speedSpecified = false; }

        private float? _hit_speed;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"hit_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float hit_speed
        {
            get { return _hit_speed ?? default(float); }
            set { _hit_speed = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool hit_speedSpecified
        {
            get { return _hit_speed != null; }
            set { if (value == (_hit_speed == null)) _hit_speed = value ? this.hit_speed : (float?)null; }
        }
        private bool ShouldSerializehit_speed() { return hit_speedSpecified; }
        private void Resethit_speed() { hit_speedSpecified = false; }

        private long? _in_battle_till_tick;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"in_battle_till_tick", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long in_battle_till_tick
        {
            // Unset reads 0. Check in_battle_till_tickSpecified before comparing it against a
            // tick.
            get { return _in_battle_till_tick ?? default(long); }
            set { _in_battle_till_tick = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool in_battle_till_tickSpecified
        {
            get { return _in_battle_till_tick != null; }
            set { if (value == (_in_battle_till_tick == null)) _in_battle_till_tick = value ? this.in_battle_till_tick : (long?)null; }
        }
        private bool ShouldSerializein_battle_till_tick() { return in_battle_till_tickSpecified; }
        private void Resetin_battle_till_tick() { in_battle_till_tickSpecified = false; }

        /// <summary>
        /// Optional message. Null means not sent.
        /// </summary>
        private pStatusEffects _status_effects = null;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"status_effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pStatusEffects status_effects
        {
            get { return _status_effects; }
            set { _status_effects = value; }
        }

        private pAchievements _achievements = null;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"achievements", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pAchievements achievements
        {
            get { return _achievements; }
            set { _achievements = value; }
        }

        /// <summary>
        /// Same type as position but a separate field. Null means no home was sent.
        /// </summary>
        private pMapPosition _home = null;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"home", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapPosition home
        {
            get { return _home; }
            set { _home = value; }
        }

        /// <summary>
        /// Same pInventory type as inventory but a separate field 20. Null means not sent.
        /// </summary>
        private pInventory _private_chest = null;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"private_chest", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pInventory private_chest
        {
            get { return _private_chest; }
            set { _private_chest = value; }
        }

        /// <summary>
        /// Keeps unknown fields from the wire, so a player that is read and re-written keeps fields
        /// this contract lacks.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
