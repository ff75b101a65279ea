#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// What an account signs in with.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pLoginCredentials")]
    public class pLoginCredentials : global::ProtoBuf.IExtensible
    {
        private pCredentialsType _type;
        /// <summary>
        /// Required and always sent. Every other field is optional, and this class does not tie
        /// which of them must be set to the type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pCredentialsType type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Absent reads as 0; use idSpecified rather than testing for 0.
        /// </summary>
        private long? _id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id ?? default(long); }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set { if (value == (_id == null)) _id = value ? this.id : (long?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private string _auth_key;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"auth_key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string auth_key
        {
            // Each string here reads as "" when absent, so "" and unsent look the same; the
            // Specified flags are the only way to tell them apart.
            get { return _auth_key ?? ""; }
            set { _auth_key = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool auth_keySpecified
        {
            get { return _auth_key != null; }
            // Setting the flag true on an absent key stores "" and sends an empty string. Setting
            // it false drops the key from the wire.
            set { if (value == (_auth_key == null)) _auth_key = value ? this.auth_key : (string)null; }
        }
        private bool ShouldSerializeauth_key() { return auth_keySpecified; }
        private void Resetauth_key() { auth_keySpecified = false; }

        private string _device_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device_id
        {
            get { return _device_id ?? ""; }
            set { _device_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool device_idSpecified
        {
            get { return _device_id != null; }
            // Same rule as auth_key: true on an absent id sends "", and false removes it.
            set { if (value == (_device_id == null)) _device_id = value ? this.device_id : (string)null; }
        }
        private bool ShouldSerializedevice_id() { return device_idSpecified; }
        private void Resetdevice_id() { device_idSpecified = false; }

        private string _fb_id;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"fb_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
            // Same rule as auth_key: true on an absent fb_id sends "", and false removes it.
            set { if (value == (_fb_id == null)) _fb_id = value ? this.fb_id : (string)null; }
        }
        private bool ShouldSerializefb_id() { return fb_idSpecified; }
        private void Resetfb_id() { fb_idSpecified = false; }

        /// <summary>
        /// Unknown fields from a sender are kept here. The store is created on first need when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
