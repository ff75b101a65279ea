#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Signed in.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pLoginSucceededEvent")]
    public class pLoginSucceededEvent : global::ProtoBuf.IExtensible
    {
        private pUserAccount _user_account = null;
        /// <summary>
        /// Null when the message carried no account, so check it before use.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"user_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUserAccount user_account
        {
            get { return _user_account; }
            set { _user_account = value; }
        }

        /// <summary>
        /// The nullable backing keeps "absent" apart from 0, but the getter returns 0 for both.
        /// </summary>
        private long? _session_secret;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"session_secret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long session_secret
        {
            get { return _session_secret ?? default(long); }
            set { _session_secret = value; }
        }
        /// <summary>
        /// Read this, not session_secret, to tell a missing value from a real 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool session_secretSpecified
        {
            get { return _session_secret != null; }
            // Setting true on an unset field stores 0 so it gets written. Setting false drops the
            // value. A call that matches the current state changes nothing.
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
