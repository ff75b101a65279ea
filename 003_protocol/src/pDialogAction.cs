/*
 * Holds four protobuf-net message classes for the protocol namespace: a dialog action, an update
 * to a user account, an uploaded chunk, and a user account snapshot. Each optional scalar field is
 * kept in a nullable backing field, so "not set" is distinct from zero, false or an empty string.
 * The public getter falls back to the default value, and the matching Specified, ShouldSerialize
 * and Reset members report, control and clear whether the field is present. Required fields are
 * plain values, repeated fields are read-only lists, and each class keeps an extension object for
 * fields it does not declare.
 */
namespace protocol {
    /// <summary>
    /// The Name in ProtoContract fixes the schema name of the message, so renaming the C# class
    /// leaves the wire contract unchanged.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pDialogAction")]
  public class pDialogAction : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Creates a message with every optional field unset, so an empty instance serializes to no
    /// field data.
    /// </summary>
    public pDialogAction() {}
    
    /// <summary>
    /// A null value means the field is absent. The TwosComplement format writes a plain varint, so
    /// a negative id takes ten bytes on the wire.
    /// </summary>
    private long? _entity_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long entity_id
    {
      // An unset field reads as 0, so this getter cannot tell an explicit 0 from an absent value;
      // use entity_idSpecified for that.
      get { return _entity_id ?? default(long); }
      // Any assignment, even 0, makes the field present, and it will then be written.
      set { _entity_id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool entity_idSpecified
    {
      get { return _entity_id != null; }
      // Acts only when the requested state differs from the current one. Setting true on an unset
      // field stores this.entity_id, which is 0 at that point. Setting false clears the field to
      // null. Setting true when a value is already present keeps that value.
      set { if (value == (_entity_id == null)) _entity_id = value ? this.entity_id : (long?)null; }
    }
    /// <summary>
    /// protobuf-net calls ShouldSerialize and Reset members by name, so the name must keep the
    /// exact field name after the prefix. Here it makes sure an unset field is skipped when
    /// writing.
    /// </summary>
    private bool ShouldSerializeentity_id() { return entity_idSpecified; }
    /// <summary>
    /// Returns the field to the unset state, which also resets entity_id to read as 0.
    /// </summary>
    private void Resetentity_id() { entity_idSpecified = false; }

    /// <summary>
    /// A nested message with no presence flag: null means absent, and DefaultValue(null) tells the
    /// serializer that null is the value to leave out.
    /// </summary>
    private pChunkPosition _chunk_position = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pChunkPosition chunk_position
    {
      get { return _chunk_position; }
      set { _chunk_position = value; }
    }
    /// <summary>
    /// Uses the same nullable pattern as entity_id, with field number 3 and 32-bit values.
    /// </summary>
    private int? _dialog_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dialog_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dialog_id
    {
      get { return _dialog_id ?? default(int); }
      set { _dialog_id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool dialog_idSpecified
    {
      get { return _dialog_id != null; }
      set { if (value == (_dialog_id == null)) _dialog_id = value ? this.dialog_id : (int?)null; }
    }
    private bool ShouldSerializedialog_id() { return dialog_idSpecified; }
    private void Resetdialog_id() { dialog_idSpecified = false; }

    /// <summary>
    /// Uses the same nullable pattern, with field number 4; an unset button_id reads as 0.
    /// </summary>
    private int? _button_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"button_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int button_id
    {
      get { return _button_id ?? default(int); }
      set { _button_id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool button_idSpecified
    {
      get { return _button_id != null; }
      set { if (value == (_button_id == null)) _button_id = value ? this.button_id : (int?)null; }
    }
    private bool ShouldSerializebutton_id() { return button_idSpecified; }
    private void Resetbutton_id() { button_idSpecified = false; }

    /// <summary>
    /// Created lazily to hold fields this class does not declare, so those fields can survive a
    /// read followed by a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// When createIfMissing is false, this can return the current (possibly null) object without
    /// allocating a new one.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Every one of the seven fields is optional and tracks its own presence, so one message can
    /// carry any subset of them.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pUpdateUserAccountAction")]
  public class pUpdateUserAccountAction : global::ProtoBuf.IExtensible
  {
    public pUpdateUserAccountAction() {}
    
    /// <summary>
    /// For strings, null is the absent marker rather than a nullable wrapper.
    /// </summary>
    private string _nickname;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string nickname
    {
      // An absent nickname reads as "". Assigning "" makes the field present, so an empty string
      // is still written.
      get { return _nickname ?? ""; }
      set { _nickname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nicknameSpecified
    {
      get { return _nickname != null; }
      // Setting this to true on an absent nickname stores "", which is what the getter returns at
      // that point.
      set { if (value == (_nickname == null)) _nickname = value ? this.nickname : null; }
    }
    private bool ShouldSerializenickname() { return nicknameSpecified; }
    private void Resetnickname() { nicknameSpecified = false; }

    /// <summary>
    /// A 64-bit optional field written as a plain varint; an unset skin reads as 0.
    /// </summary>
    private long? _skin;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long skin
    {
      get { return _skin ?? default(long); }
      set { _skin = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool skinSpecified
    {
      get { return _skin != null; }
      set { if (value == (_skin == null)) _skin = value ? this.skin : (long?)null; }
    }
    private bool ShouldSerializeskin() { return skinSpecified; }
    private void Resetskin() { skinSpecified = false; }

    /// <summary>
    /// Follows the same string pattern as nickname, with field number 3.
    /// </summary>
    private string _fcm_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fcm_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string fcm_id
    {
      get { return _fcm_id ?? ""; }
      set { _fcm_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool fcm_idSpecified
    {
      get { return _fcm_id != null; }
      set { if (value == (_fcm_id == null)) _fcm_id = value ? this.fcm_id : null; }
    }
    private bool ShouldSerializefcm_id() { return fcm_idSpecified; }
    private void Resetfcm_id() { fcm_idSpecified = false; }

    /// <summary>
    /// bool? gives three states: unset, false and true. An unset gender reads as false, so only
    /// genderSpecified shows whether false was actually sent.
    /// </summary>
    private bool? _gender;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"gender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool gender
    {
      get { return _gender ?? default(bool); }
      set { _gender = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool genderSpecified
    {
      get { return _gender != null; }
      set { if (value == (_gender == null)) _gender = value ? this.gender : (bool?)null; }
    }
    private bool ShouldSerializegender() { return genderSpecified; }
    private void Resetgender() { genderSpecified = false; }

    /// <summary>
    /// An unset age reads as 0; the Specified flag is the only way to tell it apart from an age of
    /// 0.
    /// </summary>
    private int? _age;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"age", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int age
    {
      get { return _age ?? default(int); }
      set { _age = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ageSpecified
    {
      get { return _age != null; }
      set { if (value == (_age == null)) _age = value ? this.age : (int?)null; }
    }
    private bool ShouldSerializeage() { return ageSpecified; }
    private void Resetage() { ageSpecified = false; }

    /// <summary>
    /// Follows the same string pattern as nickname: an absent language reads as "".
    /// </summary>
    private string _language;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string language
    {
      get { return _language ?? ""; }
      set { _language = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool languageSpecified
    {
      get { return _language != null; }
      set { if (value == (_language == null)) _language = value ? this.language : null; }
    }
    private bool ShouldSerializelanguage() { return languageSpecified; }
    private void Resetlanguage() { languageSpecified = false; }

    /// <summary>
    /// Follows the same three-state bool pattern as gender, with field number 7.
    /// </summary>
    private bool? _is_away;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_away", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_away
    {
      get { return _is_away ?? default(bool); }
      set { _is_away = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_awaySpecified
    {
      get { return _is_away != null; }
      set { if (value == (_is_away == null)) _is_away = value ? this.is_away : (bool?)null; }
    }
    private bool ShouldSerializeis_away() { return is_awaySpecified; }
    private void Resetis_away() { is_awaySpecified = false; }

    /// <summary>
    /// Holds undeclared fields for this message, separate from the other classes' extension
    /// objects.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// The first four fields are required and have no presence tracking; only is_final is optional.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pUploadChunkAction")]
  public class pUploadChunkAction : global::ProtoBuf.IExtensible
  {
    public pUploadChunkAction() {}
    
    /// <summary>
    /// A required field is a plain long with no Specified or ShouldSerialize members, so it is
    /// always written, even when it is 0.
    /// </summary>
    private long _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }    private pChunkPosition _position;
    /// <summary>
    /// A required nested message. It starts null, and nothing in this class assigns it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pChunkPosition position
    {
      get { return _position; }
      set { _position = value; }
    }    private int _biome_id;
    /// <summary>
    /// A required 32-bit value with no absent state; a new instance holds 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"biome_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int biome_id
    {
      get { return _biome_id; }
      set { _biome_id = value; }
    }    private byte[] _packed_tdls;
    /// <summary>
    /// The getter and setter keep the caller's array reference without copying it, so later changes
    /// to that array show up in the message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"packed_tdls", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] packed_tdls
    {
      get { return _packed_tdls; }
      set { _packed_tdls = value; }
    }
    /// <summary>
    /// The only optional field here. An unset is_final reads as false, so is_finalSpecified
    /// separates absence from an explicit false.
    /// </summary>
    private bool? _is_final;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_final", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_final
    {
      get { return _is_final ?? default(bool); }
      set { _is_final = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool is_finalSpecified
    {
      get { return _is_final != null; }
      // Follows the same toggle rule as the other Specified setters: true on an unset field stores
      // false, and false clears the field to null.
      set { if (value == (_is_final == null)) _is_final = value ? this.is_final : (bool?)null; }
    }
    private bool ShouldSerializeis_final() { return is_finalSpecified; }
    private void Resetis_final() { is_finalSpecified = false; }

    /// <summary>
    /// Holds undeclared fields, so fields added to the chunk message elsewhere can pass through
    /// this class.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Field numbers here are 3, 6, 8, 9 and 11 to 14. The numbers, not the names, identify fields
    /// on the wire, so they must stay unchanged.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pUserAccount")]
  public class pUserAccount : global::ProtoBuf.IExtensible
  {
    public pUserAccount() {}
    
    private long _coins;
    /// <summary>
    /// A required count written as a plain varint; it is always sent, even as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long coins
    {
      get { return _coins; }
      set { _coins = value; }
    }
    /// <summary>
    /// A repeated field has no setter and no presence flag. The list exists from construction,
    /// reading appends into it, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pPurchase> _purchases = new global::System.Collections.Generic.List<pPurchase>();
    [global::ProtoBuf.ProtoMember(6, Name=@"purchases", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pPurchase> purchases
    {
      get { return _purchases; }
    }
  

    /// <summary>
    /// Follows the optional 64-bit pattern, so an unset value reads as 0.
    /// </summary>
    private long? _regular_bonus_time_left;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"regular_bonus_time_left", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long regular_bonus_time_left
    {
      get { return _regular_bonus_time_left ?? default(long); }
      set { _regular_bonus_time_left = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool regular_bonus_time_leftSpecified
    {
      get { return _regular_bonus_time_left != null; }
      set { if (value == (_regular_bonus_time_left == null)) _regular_bonus_time_left = value ? this.regular_bonus_time_left : (long?)null; }
    }
    private bool ShouldSerializeregular_bonus_time_left() { return regular_bonus_time_leftSpecified; }
    private void Resetregular_bonus_time_left() { regular_bonus_time_leftSpecified = false; }

    /// <summary>
    /// Behaves the same as purchases: callers change the list in place, because the property cannot
    /// be replaced.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pPayableTask> _payable_tasks = new global::System.Collections.Generic.List<pPayableTask>();
    [global::ProtoBuf.ProtoMember(9, Name=@"payable_tasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pPayableTask> payable_tasks
    {
      get { return _payable_tasks; }
    }
  

    /// <summary>
    /// A nested message that is optional by being null, marked with DefaultValue(null) like
    /// chunk_position.
    /// </summary>
    private pUser _user = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pUser user
    {
      get { return _user; }
      set { _user = value; }
    }
    /// <summary>
    /// An unset max_owned_rooms_count reads as 0, which looks the same as a limit of 0 unless
    /// max_owned_rooms_countSpecified is checked.
    /// </summary>
    private int? _max_owned_rooms_count;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"max_owned_rooms_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_owned_rooms_count
    {
      get { return _max_owned_rooms_count ?? default(int); }
      set { _max_owned_rooms_count = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool max_owned_rooms_countSpecified
    {
      get { return _max_owned_rooms_count != null; }
      set { if (value == (_max_owned_rooms_count == null)) _max_owned_rooms_count = value ? this.max_owned_rooms_count : (int?)null; }
    }
    private bool ShouldSerializemax_owned_rooms_count() { return max_owned_rooms_countSpecified; }
    private void Resetmax_owned_rooms_count() { max_owned_rooms_countSpecified = false; }

    /// <summary>
    /// An optional three-state bool; an unset is_privileged reads as false.
    /// </summary>
    private bool? _is_privileged;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"is_privileged", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_privileged
    {
      get { return _is_privileged ?? default(bool); }
      set { _is_privileged = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool is_privilegedSpecified
    {
      get { return _is_privileged != null; }
      set { if (value == (_is_privileged == null)) _is_privileged = value ? this.is_privileged : (bool?)null; }
    }
    private bool ShouldSerializeis_privileged() { return is_privilegedSpecified; }
    private void Resetis_privileged() { is_privilegedSpecified = false; }

    /// <summary>
    /// An optional 32-bit value; unset reads as 0.
    /// </summary>
    private int? _regular_bonus_progress;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"regular_bonus_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int regular_bonus_progress
    {
      get { return _regular_bonus_progress ?? default(int); }
      set { _regular_bonus_progress = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnore]
    public bool regular_bonus_progressSpecified
    {
      get { return _regular_bonus_progress != null; }
      set { if (value == (_regular_bonus_progress == null)) _regular_bonus_progress = value ? this.regular_bonus_progress : (int?)null; }
    }
    private bool ShouldSerializeregular_bonus_progress() { return regular_bonus_progressSpecified; }
    private void Resetregular_bonus_progress() { regular_bonus_progressSpecified = false; }

    /// <summary>
    /// Holds undeclared account fields, which the serializer keeps with the message.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
