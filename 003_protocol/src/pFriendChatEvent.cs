/*
 * Holds a protobuf chat message with a required sender id and text, an optional target id and
 * invite flag, and an optional nested user record. The required members use plain fields with no
 * presence tracking. The optional scalars sit in nullable fields whose presence the Specified
 * properties report and the ShouldSerialize methods consult when writing. The nested user has no
 * flag and counts as absent when null.
 */
namespace protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pFriendChatEvent")]
    public class pFriendChatEvent : global::ProtoBuf.IExtensible {
        /// <summary>
        /// No nullable wrapper, so a freshly built event has source_user_id 0 until it is set.
        /// </summary>
        private long _source_user_id;
        private string _message;
        private long? _target_id;
        private bool? _invites_to_play;
        private pUser _source = null;

        public pFriendChatEvent() 
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"source_user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long source_user_id
        {
            get { return _source_user_id; }
            set { _source_user_id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string message
        {
            // This getter returns the raw field, unlike the optional strings in this namespace, so
            // message is null until assigned.
            get { return _message; }
            set { _message = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"target_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long target_id
        {
            get { return _target_id ?? default(long); }
            set { _target_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool target_idSpecified
        {
            get { return this._target_id != null; }
            set { if (value == (this._target_id == null)) this._target_id = value ? this.target_id : (long?)null; }
        }
        private bool ShouldSerializetarget_id() { return target_idSpecified; }
        private void Resettarget_id() { target_idSpecified = false; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"invites_to_play", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool invites_to_play
        {
            // An absent flag reads as false; check invites_to_playSpecified to tell that apart
            // from an explicit false.
            get { return _invites_to_play ?? default(bool); }
            set { _invites_to_play = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool invites_to_playSpecified
        {
            get { return this._invites_to_play != null; }
            // Example: on a new event, setting this to true stores false as a present value, so
            // false is then written on the wire. Setting it back to false clears the field again.
            set { if (value == (this._invites_to_play == null)) this._invites_to_play = value ? this.invites_to_play : (bool?)null; }
        }
        private bool ShouldSerializeinvites_to_play() { return invites_to_playSpecified; }
        private void Resetinvites_to_play() { invites_to_playSpecified = false; }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUser source
        {
            get { return _source; }
            set { _source = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
