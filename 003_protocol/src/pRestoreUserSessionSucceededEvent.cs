#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The session was restored.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRestoreUserSessionSucceededEvent")]
    public class pRestoreUserSessionSucceededEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required. The getter returns null on a new instance until an account is assigned.
        /// </summary>
        private pUserAccount _user_account;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pUserAccount user_account
        {
            get { return _user_account; }
            set { _user_account = value; }
        }

        /// <summary>
        /// Absent reads as false, the same as an explicit false. is_on_mapSpecified separates the
        /// two.
        /// </summary>
        private bool? _is_on_map;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"is_on_map", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_on_map
        {
            get { return _is_on_map ?? default(bool); }
            set { _is_on_map = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_on_mapSpecified
        {
            get { return _is_on_map != null; }
            set { if (value == (_is_on_map == null)) _is_on_map = value ? this.is_on_map : (bool?)null; }
        }
        private bool ShouldSerializeis_on_map() { return is_on_mapSpecified; }
        private void Resetis_on_map() { is_on_mapSpecified = false; }

        /// <summary>
        /// Optional here, though required in pRestoreUserSessionAction. Absent reads as 0, so check
        /// session_secretSpecified before keeping 0 as a secret.
        /// </summary>
        private long? _session_secret;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"session_secret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long session_secret
        {
            get { return _session_secret ?? default(long); }
            set { _session_secret = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool session_secretSpecified
        {
            get { return _session_secret != null; }
            // Acts only when presence changes. True on an absent field stores 0, and false clears
            // it.
            set { if (value == (_session_secret == null)) _session_secret = value ? this.session_secret : (long?)null; }
        }
        private bool ShouldSerializesession_secret() { return session_secretSpecified; }
        private void Resetsession_secret() { session_secretSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
