/*
 * Defines protobuf-net message contracts for a projectile, a friend entry, a user, an achievement
 * list and a task, so these objects can be serialized to and from the protobuf wire format. Each
 * property carries a ProtoMember tag, and the tag number, not where the property sits in the
 * source, decides its place on the wire. Optional scalar and string fields keep a nullable backing
 * field, where null means absent, plus a Specified property and a ShouldSerialize/Reset pair that
 * protobuf-net checks before writing. Optional nested messages default to null, and repeated
 * fields are read-only lists that the deserializer fills in place. Each class also implements
 * IExtensible, so fields it does not declare are kept in an extension store instead of being
 * dropped.
 */
namespace protocol
{
    /// <summary>
    /// Projectile state that is sent as a message: where and how fast it was fired, how far it has
    /// flown in ticks, whether it is stuck, and who fired it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pProjectileEntity")]
    public class pProjectileEntity : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Required field (tag 1), so the serializer expects it to be present; it stays null until
        /// a caller or the deserializer assigns it.
        /// </summary>
        private pMapPosition _initial_position;

        private pVector _initial_velocity;
        /// <summary>
        /// Optional nested message (tag 7); null means absent, and DefaultValue(null) marks null as
        /// the value that need not be written.
        /// </summary>
        private pVector _acceleration = null;

        private double _ticks_since_shot;

        private bool _is_stuck;

        private long _shooter_id;

        /// <summary>
        /// Nullable so that "never set" (null) can be told apart from an explicit false, because
        /// the public getter alone cannot show the difference.
        /// </summary>
        private bool? _is_fast;

        /// <summary>
        /// Lazily created store for unknown fields, handed to protobuf-net through
        /// GetExtensionObject below.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"initial_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pMapPosition initial_position
        {
            get { return _initial_position; }
            set { _initial_position = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"initial_velocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pVector initial_velocity
        {
            get { return _initial_velocity; }
            set { _initial_velocity = value; }
        }
        /// <summary>
        /// Tag 7 sits between tags 2 and 3 in the source, but that has no effect on the wire, which
        /// is ordered and matched by tag number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"acceleration", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pVector acceleration
        {
            get { return _acceleration; }
            set { _acceleration = value; }
        }

        /// <summary>
        /// TwosComplement is set on a double here; the tag and IsRequired are what decide whether
        /// the field is written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ticks_since_shot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double ticks_since_shot
        {
            get { return _ticks_since_shot; }
            set { _ticks_since_shot = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"is_stuck", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_stuck
        {
            get { return _is_stuck; }
            set { _is_stuck = value; }
        }

        /// <summary>
        /// TwosComplement writes the id as a plain varint, so small positive ids are short and any
        /// negative id takes the full ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"shooter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long shooter_id
        {
            get { return _shooter_id; }
            set { _shooter_id = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"is_fast", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_fast
        {
            // Absent reads as false, so callers who need to know whether the sender included the
            // flag must check is_fastSpecified.
            get { return _is_fast ?? default(bool); }
            set { _is_fast = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_fastSpecified
        {
            get { return _is_fast != null; }
            // Only acts when the request differs from the current state; for example, setting true
            // while the field is null stores the getter's false as an explicit value, setting
            // false while a value is held clears it to null, and setting true again keeps whatever
            // value is already there.
            set { if (value == (_is_fast == null)) _is_fast = value ? is_fast : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net finds this method by its ShouldSerialize-plus-member-name pattern and skips
        /// writing tag 6 when it returns false.
        /// </summary>
        private bool ShouldSerializeis_fast() { return is_fastSpecified; }
        /// <summary>
        /// Reset, found by the same naming pattern, clears the field back to null through the
        /// Specified setter, which makes it absent again.
        /// </summary>
        private void Resetis_fast() { is_fastSpecified = false; }

        /// <summary>
        /// Passes the private field by reference so the shared helper can create the extension
        /// store on first use when createIfMissing is true, and keep reusing it afterwards.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One entry in a friend relationship: the other user, the status of the link, and two optional
    /// permission values.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFriend")]
    public class pFriend : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Required nested user message; no default is supplied, so it is null until assigned or
        /// read from the wire.
        /// </summary>
        private pUser _user;

        /// <summary>
        /// Required enum written as a varint; it starts as the enum's zero value until it is set.
        /// </summary>
        private pFriendStatus _status;

        /// <summary>
        /// Held separately from requested_permissions so that each one can be absent on its own.
        /// </summary>
        private int? _permissions;

        private int? _requested_permissions;

        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pUser user
        {
            get { return _user; }
            set { _user = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pFriendStatus status
        {
            get { return _status; }
            set { _status = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"permissions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int permissions
        {
            // Absent reads as 0, so a real permissions value of 0 can only be told from "not sent"
            // through permissionsSpecified.
            get { return _permissions ?? default(int); }
            set { _permissions = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool permissionsSpecified
        {
            get { return _permissions != null; }
            // Setting this to true while the field is absent stores an explicit 0, which will then
            // be serialized.
            set { if (value == (_permissions == null)) _permissions = value ? permissions : (int?)null; }
        }
        private bool ShouldSerializepermissions() { return permissionsSpecified; }
        private void Resetpermissions() { permissionsSpecified = false; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"requested_permissions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int requested_permissions
        {
            // Absent reads as 0, following the same nullable-backing pattern as permissions.
            get { return _requested_permissions ?? default(int); }
            set { _requested_permissions = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool requested_permissionsSpecified
        {
            get { return _requested_permissions != null; }
            // Setting this to false clears the stored value, so tag 4 is left out of the next
            // serialization.
            set { if (value == (_requested_permissions == null)) _requested_permissions = value ? requested_permissions : (int?)null; }
        }
        /// <summary>
        /// Lets protobuf-net omit tag 4 whenever no value is held.
        /// </summary>
        private bool ShouldSerializerequested_permissions() { return requested_permissionsSpecified; }
        private void Resetrequested_permissions() { requested_permissionsSpecified = false; }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// User profile message: only id is required, and every other field is optional and tracked as
    /// present or absent on its own.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pUser")]
    public class pUser : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// The only required field in this contract; being a non-nullable long, it is 0 until
        /// assigned.
        /// </summary>
        private long _id;

        private string _nickname;

        /// <summary>
        /// Nullable so the optional skin (tag 3) can be absent rather than 0.
        /// </summary>
        private long? _skin;

        /// <summary>
        /// Optional nested room (tag 8); null means it is not sent.
        /// </summary>
        private pRoom _room = null;

        /// <summary>
        /// Tag 7 directly follows tag 3 here; incoming tags 4 to 6 have no property, so they go
        /// into the extension store rather than being discarded.
        /// </summary>
        private int? _server_id;

        private string _language;

        private string _fcm_id;

        private int? _age;

        private bool? _gender;

        private pUserStatus? _status;

        private int? _client_mode;

        private string _market;

        private string _bundle_id;

        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nickname
        {
            // Absent reads as an empty string, so an explicitly sent empty nickname and a missing
            // one look the same to callers who do not check nicknameSpecified.
            get { return _nickname ?? ""; }
            set { _nickname = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nicknameSpecified
        {
            get { return _nickname != null; }
            // Setting this to true on an absent nickname stores the getter's empty string, so an
            // empty string is then written on the wire.
            set { if (value == (_nickname == null)) _nickname = value ? nickname : null; }
        }
        private bool ShouldSerializenickname() { return nicknameSpecified; }
        private void Resetnickname() { nicknameSpecified = false; }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long skin
        {
            // Absent reads as 0.
            get { return _skin ?? default(long); }
            set { _skin = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool skinSpecified
        {
            get { return _skin != null; }
            set { if (value == (_skin == null)) _skin = value ? skin : (long?)null; }
        }
        private bool ShouldSerializeskin() { return skinSpecified; }
        private void Resetskin() { skinSpecified = false; }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int server_id
        {
            // Absent reads as 0.
            get { return _server_id ?? default(int); }
            set { _server_id = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool server_idSpecified
        {
            get { return _server_id != null; }
            set { if (value == (_server_id == null)) _server_id = value ? server_id : (int?)null; }
        }
        private bool ShouldSerializeserver_id() { return server_idSpecified; }
        private void Resetserver_id() { server_idSpecified = false; }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRoom room
        {
            get { return _room; }
            set { _room = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string language
        {
            // Same empty-string fallback as nickname; assigning null through the setter makes the
            // field absent again.
            get { return _language ?? ""; }
            set { _language = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool languageSpecified
        {
            get { return _language != null; }
            set { if (value == (_language == null)) _language = value ? language : null; }
        }
        private bool ShouldSerializelanguage() { return languageSpecified; }
        private void Resetlanguage() { languageSpecified = false; }

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"fcm_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string fcm_id
        {
            // Absent reads as an empty string, and the field is written only while the backing
            // value is non-null.
            get { return _fcm_id ?? ""; }
            set { _fcm_id = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fcm_idSpecified
        {
            get { return _fcm_id != null; }
            set { if (value == (_fcm_id == null)) _fcm_id = value ? fcm_id : null; }
        }
        private bool ShouldSerializefcm_id() { return fcm_idSpecified; }
        private void Resetfcm_id() { fcm_idSpecified = false; }

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"age", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int age
        {
            // Absent reads as 0, so an age of 0 and a missing age differ only in ageSpecified.
            get { return _age ?? default(int); }
            set { _age = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ageSpecified
        {
            get { return _age != null; }
            set { if (value == (_age == null)) _age = value ? age : (int?)null; }
        }
        private bool ShouldSerializeage() { return ageSpecified; }
        private void Resetage() { ageSpecified = false; }

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"gender", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool gender
        {
            // Absent reads as false; only genderSpecified shows whether the sender included the
            // field.
            get { return _gender ?? default(bool); }
            set { _gender = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool genderSpecified
        {
            get { return _gender != null; }
            set { if (value == (_gender == null)) _gender = value ? gender : (bool?)null; }
        }
        private bool ShouldSerializegender() { return genderSpecified; }
        private void Resetgender() { genderSpecified = false; }

        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pUserStatus status
        {
            // Absent falls back to STATUS_UNKNOWN rather than the enum's zero value, so callers
            // see that value when the field was not sent.
            get { return _status ?? pUserStatus.STATUS_UNKNOWN; }
            set { _status = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool statusSpecified
        {
            get { return _status != null; }
            // Setting this to true on an absent status stores STATUS_UNKNOWN as an explicit value,
            // which will then be serialized.
            set { if (value == (_status == null)) _status = value ? status : (pUserStatus?)null; }
        }
        private bool ShouldSerializestatus() { return statusSpecified; }
        private void Resetstatus() { statusSpecified = false; }

        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"client_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_mode
        {
            // Absent reads as 0.
            get { return _client_mode ?? default(int); }
            set { _client_mode = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool client_modeSpecified
        {
            get { return _client_mode != null; }
            set { if (value == (_client_mode == null)) _client_mode = value ? client_mode : (int?)null; }
        }
        private bool ShouldSerializeclient_mode() { return client_modeSpecified; }
        private void Resetclient_mode() { client_modeSpecified = false; }

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"market", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string market
        {
            // Absent reads as an empty string.
            get { return _market ?? ""; }
            set { _market = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool marketSpecified
        {
            get { return _market != null; }
            set { if (value == (_market == null)) _market = value ? market : null; }
        }
        private bool ShouldSerializemarket() { return marketSpecified; }
        private void Resetmarket() { marketSpecified = false; }

        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"bundle_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string bundle_id
        {
            // Absent reads as an empty string, following the same pattern as the other optional
            // strings.
            get { return _bundle_id ?? ""; }
            set { _bundle_id = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool bundle_idSpecified
        {
            get { return _bundle_id != null; }
            set { if (value == (_bundle_id == null)) _bundle_id = value ? bundle_id : null; }
        }
        private bool ShouldSerializebundle_id() { return bundle_idSpecified; }
        private void Resetbundle_id() { bundle_idSpecified = false; }

        /// <summary>
        /// Lets tags this class does not declare survive a read-and-write round trip.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper message that holds a single repeated list of tasks.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pAchievements")]
    public class pAchievements : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Created once and never replaced, so deserialization appends into this list; an empty
        /// list writes nothing for tag 1.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pTask> _achievements = new global::System.Collections.Generic.List<pTask>();
        /// <summary>
        /// There is no setter, so callers change the contents in place (Add, Clear) rather than
        /// assigning a new list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"achievements", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pTask> achievements
        {
            get { return _achievements; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A task or achievement: a required id and state, optional classification and reward data,
    /// progress counters, and two repeated lists.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pTask")]
    public class pTask : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Required string with no fallback in its getter, so unlike the optional strings it
        /// returns null when never set.
        /// </summary>
        private string _id;

        /// <summary>
        /// Required enum; it holds the enum's zero value until assigned.
        /// </summary>
        private pTaskState _state;

        /// <summary>
        /// Nullable so the task type can be absent; the getter then supplies TT_GENERAL.
        /// </summary>
        private pTaskType? _type;

        private string _parent_id;

        private bool? _is_category;

        private int? _coins_reward;

        private pMapPosition _target = null;

        private pItem _target_item = null;

        /// <summary>
        /// Repeated nested messages (tag 11), filled in place by the deserializer, since the
        /// reference never changes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pItemStack> _detailed_progress = new global::System.Collections.Generic.List<pItemStack>();
        /// <summary>
        /// Repeated 64-bit ids; IsPacked is not set, so each id is written with its own tag and
        /// varint.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _reward_product_ids = new global::System.Collections.Generic.List<long>();

        private int? _progress;

        private int? _required_progress;

        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pTaskState state
        {
            get { return _state; }
            set { _state = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pTaskType type
        {
            // Absent reads as TT_GENERAL, and typeSpecified is the only way to tell it from an
            // explicit TT_GENERAL.
            get { return _type ?? pTaskType.TT_GENERAL; }
            set { _type = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool typeSpecified
        {
            get { return _type != null; }
            // Setting this to true on an absent type stores TT_GENERAL explicitly, so it will then
            // be serialized.
            set { if (value == (_type == null)) _type = value ? type : (pTaskType?)null; }
        }
        private bool ShouldSerializetype() { return typeSpecified; }
        private void Resettype() { typeSpecified = false; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"parent_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string parent_id
        {
            // Absent reads as an empty string, so a task without a parent and one with an empty
            // parent id look alike unless parent_idSpecified is checked.
            get { return _parent_id ?? ""; }
            set { _parent_id = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool parent_idSpecified
        {
            get { return _parent_id != null; }
            set { if (value == (_parent_id == null)) _parent_id = value ? parent_id : null; }
        }
        private bool ShouldSerializeparent_id() { return parent_idSpecified; }
        private void Resetparent_id() { parent_idSpecified = false; }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"is_category", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_category
        {
            // Absent reads as false.
            get { return _is_category ?? default(bool); }
            set { _is_category = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_categorySpecified
        {
            get { return _is_category != null; }
            set { if (value == (_is_category == null)) _is_category = value ? is_category : (bool?)null; }
        }
        private bool ShouldSerializeis_category() { return is_categorySpecified; }
        private void Resetis_category() { is_categorySpecified = false; }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"coins_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int coins_reward
        {
            // Absent reads as 0, so a reward of 0 and a missing reward differ only in
            // coins_rewardSpecified.
            get { return _coins_reward ?? default(int); }
            set { _coins_reward = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool coins_rewardSpecified
        {
            get { return _coins_reward != null; }
            set { if (value == (_coins_reward == null)) _coins_reward = value ? coins_reward : (int?)null; }
        }
        private bool ShouldSerializecoins_reward() { return coins_rewardSpecified; }
        private void Resetcoins_reward() { coins_rewardSpecified = false; }

        /// <summary>
        /// Optional nested map position (tag 7); null means none is sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapPosition target
        {
            get { return _target; }
            set { _target = value; }
        }

        /// <summary>
        /// Optional nested item (tag 8), null when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"target_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pItem target_item
        {
            get { return _target_item; }
            set { _target_item = value; }
        }
        /// <summary>
        /// progress and required_progress are separate optional fields, and nothing here ties one
        /// to the other or keeps progress within required_progress.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int progress
        {
            // Absent reads as 0.
            get { return _progress ?? default(int); }
            set { _progress = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool progressSpecified
        {
            get { return _progress != null; }
            set { if (value == (_progress == null)) _progress = value ? progress : (int?)null; }
        }
        private bool ShouldSerializeprogress() { return progressSpecified; }
        private void Resetprogress() { progressSpecified = false; }

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"required_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int required_progress
        {
            // Absent reads as 0, so a task with no required_progress and one with a required value
            // of 0 look alike unless required_progressSpecified is checked.
            get { return _required_progress ?? default(int); }
            set { _required_progress = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool required_progressSpecified
        {
            get { return _required_progress != null; }
            set { if (value == (_required_progress == null)) _required_progress = value ? required_progress : (int?)null; }
        }
        private bool ShouldSerializerequired_progress() { return required_progressSpecified; }
        private void Resetrequired_progress() { required_progressSpecified = false; }

        /// <summary>
        /// Read-only repeated field whose list instance is created with the object, so it is never
        /// null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"detailed_progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pItemStack> detailed_progress
        {
            get { return _detailed_progress; }
        }

        /// <summary>
        /// Values are written as plain varints, so any negative id takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"reward_product_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> reward_product_ids
        {
            get { return _reward_product_ids; }
        }

        /// <summary>
        /// Same lazy extension-store pattern as the other contracts; it keeps unknown task fields
        /// across a round trip.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
