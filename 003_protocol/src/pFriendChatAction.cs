#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Sends a line to a friend.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFriendChatAction")]
    public class pFriendChatAction : global::ProtoBuf.IExtensible
    {
        private long _friend_id;
        /// <summary>
        /// friend_id and message are both required, so each is written even when it is 0 or empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"friend_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long friend_id
        {
            get { return _friend_id; }
            set { _friend_id = value; }
        }

        private string _message;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Optional flag: left unset, field 3 is not sent and reads as false. Only an explicit
        /// false can be told apart, through invites_to_playSpecified.
        /// </summary>
        private bool? _invites_to_play;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"invites_to_play", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool invites_to_play
        {
            get { return _invites_to_play ?? default(bool); }
            set { _invites_to_play = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool invites_to_playSpecified
        {
            get { return _invites_to_play != null; }
            // Setting the flag true without a value stores false and sends it.
            set { if (value == (_invites_to_play == null)) _invites_to_play = value ? this.invites_to_play : (bool?)null; }
        }
        private bool ShouldSerializeinvites_to_play() { return invites_to_playSpecified; }
        private void Resetinvites_to_play() { invites_to_playSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
