#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A user answered a friendship request.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFriendshipReplyEvent")]
    public class pFriendshipReplyEvent : global::ProtoBuf.IExtensible
    {
        private pUser _source;
        /// <summary>
        /// The user who answered, required under field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pUser source
        {
            get { return _source; }
            set { _source = value; }
        }

        private bool _is_accepted;
        /// <summary>
        /// Always written, so false means a refusal that was sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"is_accepted", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_accepted
        {
            get { return _is_accepted; }
            set { _is_accepted = value; }
        }

        private int? _permissions;
        /// <summary>
        /// Same numbering as pFriendshipReplyAction: field 3 holds permissions. Absent reads as 0,
        /// and permissionsSpecified tells that apart from a sent 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"permissions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int permissions
        {
            get { return _permissions ?? default(int); }
            set { _permissions = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool permissionsSpecified
        {
            get { return _permissions != null; }
            // Turning the flag on while the value is absent stores 0 and sends it.
            set { if (value == (_permissions == null)) _permissions = value ? this.permissions : (int?)null; }
        }
        private bool ShouldSerializepermissions() { return permissionsSpecified; }
        private void Resetpermissions() { permissionsSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
