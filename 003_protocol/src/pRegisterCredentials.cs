#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// What a new account registers with.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRegisterCredentials")]
    public class pRegisterCredentials : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is the only required member. All credential strings are optional, and nothing here
        /// checks that the ones a given type needs are set.
        /// </summary>
        private pCredentialsType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pCredentialsType type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Every string below follows one rule. The getter returns "" when unset, so an unset field
        /// and an empty one read alike, and only the Specified flag tells them apart.
        /// </summary>
        private string _device_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device_id
        {
            get { return _device_id ?? ""; }
            // Assigning null here clears the field, the same as device_idSpecified = false.
            set { _device_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool device_idSpecified
        {
            get { return _device_id != null; }
            // Example: device_idSpecified = true on a fresh instance stores "", and the field is
            // then written with length 0. Setting it to false stores null, and nothing is written.
            set { if (value == (_device_id == null)) _device_id = value ? this.device_id : (string)null; }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerialize methods by name, so renaming device_id means renaming
        /// this method with it.
        /// </summary>
        private bool ShouldSerializedevice_id() { return device_idSpecified; }
        private void Resetdevice_id() { device_idSpecified = false; }

        private string _fb_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"fb_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string fb_id
        {
            get { return _fb_id ?? ""; }
            set { _fb_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fb_idSpecified
        {
            get { return _fb_id != null; }
            set { if (value == (_fb_id == null)) _fb_id = value ? this.fb_id : (string)null; }
        }
        private bool ShouldSerializefb_id() { return fb_idSpecified; }
        private void Resetfb_id() { fb_idSpecified = false; }

        private string _nickname;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nickname
        {
            get { return _nickname ?? ""; }
            set { _nickname = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nicknameSpecified
        {
            get { return _nickname != null; }
            set { if (value == (_nickname == null)) _nickname = value ? this.nickname : (string)null; }
        }
        private bool ShouldSerializenickname() { return nicknameSpecified; }
        private void Resetnickname() { nicknameSpecified = false; }

        /// <summary>
        /// An empty string assigned here counts as specified and is written, the same as for the
        /// other strings.
        /// </summary>
        private string _fb_access_token;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"fb_access_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string fb_access_token
        {
            get { return _fb_access_token ?? ""; }
            set { _fb_access_token = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fb_access_tokenSpecified
        {
            get { return _fb_access_token != null; }
            set { if (value == (_fb_access_token == null)) _fb_access_token = value ? this.fb_access_token : (string)null; }
        }
        private bool ShouldSerializefb_access_token() { return fb_access_tokenSpecified; }
        private void Resetfb_access_token() { fb_access_tokenSpecified = false; }

        private string _email;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string email
        {
            get { return _email ?? ""; }
            set { _email = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool emailSpecified
        {
            get { return _email != null; }
            set { if (value == (_email == null)) _email = value ? this.email : (string)null; }
        }
        private bool ShouldSerializeemail() { return emailSpecified; }
        private void Resetemail() { emailSpecified = false; }

        /// <summary>
        /// Assigned strings are written as given, with no trimming or checks in this class.
        /// </summary>
        private string _password;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string password
        {
            get { return _password ?? ""; }
            set { _password = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool passwordSpecified
        {
            get { return _password != null; }
            set { if (value == (_password == null)) _password = value ? this.password : (string)null; }
        }
        private bool ShouldSerializepassword() { return passwordSpecified; }
        private void Resetpassword() { passwordSpecified = false; }

        /// <summary>
        /// Unknown fields read from a payload are held here and written back on serialize. The
        /// object is made only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
