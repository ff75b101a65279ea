/*
 * Message classes for protobuf-net, one per client action, mapping each property to a numbered
 * protobuf field. Every class follows the same scheme. Required fields sit in plain backing fields
 * and are always written. Optional scalars and strings sit in nullable backing fields, and a
 * matching XxxSpecified flag tells "absent" apart from "set to the default". The library calls
 * ShouldSerializeXxx and ResetXxx by naming convention to decide what goes on the wire, and an
 * extension object keeps any fields with tags the class does not map.
 */
namespace protocol
{
  /// <summary>
  /// Carries a player's map position and timestamp, plus optional movement type, body contacts,
  /// fall height and duration. The number in each ProtoMember is the wire tag that peers use to
  /// match fields, so renumbering a member breaks compatibility with anything that reads or writes
  /// the old tag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pPlayerMoveAction")]
  public class pPlayerMoveAction : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// These two backing fields are not nullable because their members are required: they are
    /// written even when null or zero.
    /// </summary>
    private pMapPosition _player_position;
    private long _moved_at;
    /// <summary>
    /// Kept nullable so that an unset type (null) can be told apart from an explicitly sent default
    /// enum value.
    /// </summary>
    private pMovementType? _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pMapPosition player_position
    {
      get { return _player_position; }
      set { _player_position = value; }
    }
    /// <summary>
    /// TwosComplement is a plain varint: small non-negative values take few bytes, but any negative
    /// value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"moved_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long moved_at
    {
      get { return _moved_at; }
      set { _moved_at = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public pMovementType type
    {
      // The getter hides absence and returns the enum's default when nothing was set or received,
      // so check typeSpecified to tell the two apart.
      get { return _type ?? default(pMovementType);}
      set { _type = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool typeSpecified
    {
      get { return _type != null; }
      // Acts only when the requested presence differs from the current one. With _type null,
      // setting true stores default(pMovementType) so that value is serialized. With a value
      // stored, setting false clears it to null. Setting the current state again does nothing.
      set { if (value == (_type == null)) _type = value ? type : (pMovementType?)null; }
    }
    /// <summary>
    /// protobuf-net finds these by name: ShouldSerialize keeps an unset field off the wire, and
    /// Reset clears it back to absent.
    /// </summary>
    private bool ShouldSerializetype() { return typeSpecified; }
    private void Resettype() { typeSpecified = false; }

    /// <summary>
    /// A null nested message has no presence flag and is simply not written. DefaultValue(null)
    /// marks null as its default.
    /// </summary>
    private pBodyContacts _bodyContacts = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bodyContacts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pBodyContacts bodyContacts
    {
      get { return _bodyContacts; }
      set { _bodyContacts = value; }
    }
    private float? _fall_height;
    /// <summary>
    /// FixedSize makes the float a 4-byte fixed32, whatever its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fall_height", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float fall_height
    {
      get { return _fall_height ?? default(float);}
      set { _fall_height = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool fall_heightSpecified
    {
      get { return _fall_height != null; }
      // Example: with _fall_height null, setting fall_heightSpecified = true stores 0f and sends a
      // zero height. Setting it back to false drops the field, and the getter returns 0 again.
      set { if (value == (_fall_height == null)) _fall_height = value ? fall_height : (float?)null; }
    }
    private bool ShouldSerializefall_height() { return fall_heightSpecified; }
    private void Resetfall_height() { fall_heightSpecified = false; }

    private int? _duration;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int duration
    {
      // Like the other optional scalars, reads 0 when absent.
      get { return _duration ?? default(int);}
      set { _duration = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool durationSpecified
    {
      get { return _duration != null; }
      set { if (value == (_duration == null)) _duration = value ? duration : (int?)null; }
    }
    private bool ShouldSerializeduration() { return durationSpecified; }
    private void Resetduration() { durationSpecified = false; }

    /// <summary>
    /// Left null until the library asks with createIfMissing true. It then holds fields with
    /// unmapped tags so they survive a read-then-write round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Its only mapped member is optional tag 4, so an instance with no credentials serializes to no
  /// mapped fields at all.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pLoginAction")]
  public class pLoginAction : global::ProtoBuf.IExtensible
  {
    private pLoginCredentials _login_credentials = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"login_credentials", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pLoginCredentials login_credentials
    {
      get { return _login_credentials; }
      set { _login_credentials = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Describes the client's protocol and application details. The first three fields are required,
  /// and the rest are optional with per-field presence flags.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pSetupProtocolAction")]
  public class pSetupProtocolAction : global::ProtoBuf.IExtensible
  {
    private int _protocol_version;
    private string _app_version;
    private string _app_platform;
    private string _market;
    private string _bundle_id;
    private string _locale;
    private int? _memory_size_mb;
    private string _cpu_info;
    /// <summary>
    /// Varint-encoded. The value is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"protocol_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int protocol_version
    {
      get { return _protocol_version; }
      set { _protocol_version = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"app_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string app_version
    {
      get { return _app_version; }
      set { _app_version = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"app_platform", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string app_platform
    {
      get { return _app_platform; }
      set { _app_platform = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"market", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string market
    {
      // Reads as "" when absent, so an empty market and a missing market look the same here.
      // marketSpecified separates them.
      get { return _market ?? "";}
      set { _market = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool marketSpecified
    {
      get { return _market != null; }
      // Setting true while _market is null stores "", which then sends an empty string. Setting
      // false clears the field so it is omitted.
      set { if (value == (_market == null)) _market = value ? market : (string)null; }
    }
    private bool ShouldSerializemarket() { return marketSpecified; }
    private void Resetmarket() { marketSpecified = false; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bundle_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bundle_id
    {
      get { return _bundle_id ?? "";}
      set { _bundle_id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool bundle_idSpecified
    {
      get { return _bundle_id != null; }
      set { if (value == (_bundle_id == null)) _bundle_id = value ? bundle_id : (string)null; }
    }
    private bool ShouldSerializebundle_id() { return bundle_idSpecified; }
    private void Resetbundle_id() { bundle_idSpecified = false; }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"locale", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string locale
    {
      get { return _locale ?? "";}
      set { _locale = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool localeSpecified
    {
      get { return _locale != null; }
      set { if (value == (_locale == null)) _locale = value ? locale : (string)null; }
    }
    private bool ShouldSerializelocale() { return localeSpecified; }
    private void Resetlocale() { localeSpecified = false; }

    /// <summary>
    /// Nullable int, so "0 MB" and "not reported" stay distinct through memory_size_mbSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"memory_size_mb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int memory_size_mb
    {
      get { return _memory_size_mb ?? default(int);}
      set { _memory_size_mb = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
    public bool memory_size_mbSpecified
    {
      get { return _memory_size_mb != null; }
      set { if (value == (_memory_size_mb == null)) _memory_size_mb = value ? memory_size_mb : (int?)null; }
    }
    private bool ShouldSerializememory_size_mb() { return memory_size_mbSpecified; }
    private void Resetmemory_size_mb() { memory_size_mbSpecified = false; }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"cpu_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cpu_info
    {
      // Same empty-string fallback as the other optional strings.
      get { return _cpu_info ?? "";}
      set { _cpu_info = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool cpu_infoSpecified
    {
      get { return _cpu_info != null; }
      set { if (value == (_cpu_info == null)) _cpu_info = value ? cpu_info : (string)null; }
    }
    private bool ShouldSerializecpu_info() { return cpu_infoSpecified; }
    private void Resetcpu_info() { cpu_infoSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Asks to join the room given by the required room_id. It can also carry an optional client mode
  /// and an obsolete chunk position.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pJoinMapAction")]
  public class pJoinMapAction : global::ProtoBuf.IExtensible
  {
    private pChunkPosition _test_chunk_position = null;
    /// <summary>
    /// Obsolete only makes the compiler warn on use. If the member is set, the serializer still
    /// writes it under tag 2.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::System.Obsolete]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"test_chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pChunkPosition test_chunk_position
    {
      get { return _test_chunk_position; }
      set { _test_chunk_position = value; }
    }
    private long _room_id;
    /// <summary>
    /// Required, so room_id 0 is still sent explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    private int? _client_mode;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"client_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int client_mode
    {
      // Returns 0 when no client mode was set or received.
      get { return _client_mode ?? default(int);}
      set { _client_mode = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool client_modeSpecified
    {
      get { return _client_mode != null; }
      set { if (value == (_client_mode == null)) _client_mode = value ? client_mode : (int?)null; }
    }
    private bool ShouldSerializeclient_mode() { return client_modeSpecified; }
    private void Resetclient_mode() { client_modeSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both fields are optional: a ping with neither set carries no mapped fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pPingAction")]
  public class pPingAction : global::ProtoBuf.IExtensible
  {
    private bool? _is_user_active;
    /// <summary>
    /// A bool is sent as a varint 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_user_active", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_user_active
    {
      get { return _is_user_active ?? default(bool);}
      set { _is_user_active = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_user_activeSpecified
    {
      get { return _is_user_active != null; }
      // Setting true with nothing stored records false, because the getter's default is false. An
      // explicit "inactive" is then sent.
      set { if (value == (_is_user_active == null)) _is_user_active = value ? is_user_active : (bool?)null; }
    }
    private bool ShouldSerializeis_user_active() { return is_user_activeSpecified; }
    private void Resetis_user_active() { is_user_activeSpecified = false; }

    private long? _time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time
    {
      get { return _time ?? default(long);}
      // Reads 0 when no time was sent.
      set { _time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timeSpecified
    {
      get { return _time != null; }
      set { if (value == (_time == null)) _time = value ? time : (long?)null; }
    }
    private bool ShouldSerializetime() { return timeSpecified; }
    private void Resettime() { timeSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both members are required, so both are always written, each under its own tag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pRegisterAction")]
  public class pRegisterAction : global::ProtoBuf.IExtensible
  {
    private pRegisterCredentials _register_credentials;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"register_credentials", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pRegisterCredentials register_credentials
    {
      get { return _register_credentials; }
      set { _register_credentials = value; }
    }
    private string _language;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }
    /// <summary>
    /// Same lazily created store for unmapped fields as the other actions.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
