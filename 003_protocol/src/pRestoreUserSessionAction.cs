#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Restores a session after a reconnect.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRestoreUserSessionAction")]
    public class pRestoreUserSessionAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both fields are required, so each is written even when it is 0.
        /// </summary>
        private long _user_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        /// <summary>
        /// Same name and type as the optional session_secret of pRestoreUserSessionSucceededEvent,
        /// but required here.
        /// </summary>
        private long _session_secret;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"session_secret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long session_secret
        {
            get { return _session_secret; }
            set { _session_secret = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
