#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A move was refused; the player goes back to rollback_position.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPlayerMoveFailedEvent")]
    public class pPlayerMoveFailedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so the code is written even when it is the enum's zero value. It goes on the
        /// wire as a varint of the enum's number.
        /// </summary>
        private ActionError _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ActionError error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Null is not written and reads back as null, not as a default position, so check it
        /// before rolling back.
        /// </summary>
        private pMapPosition _rollback_position = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rollback_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapPosition rollback_position
        {
            get { return _rollback_position; }
            set { _rollback_position = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
