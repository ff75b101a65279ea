#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The player's own state changed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMyPlayerUpdatedEvent")]
    public class pMyPlayerUpdatedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required field with no Specified flag or null fallback, so a new instance holds null
        /// until player is assigned.
        /// </summary>
        private pPlayer _player;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pPlayer player
        {
            get { return _player; }
            set { _player = value; }
        }

        /// <summary>
        /// Holds fields read from the wire that this contract does not know, so they survive a read
        /// and re-write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
