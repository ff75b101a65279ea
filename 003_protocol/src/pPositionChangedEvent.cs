#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The server moved the player.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPositionChangedEvent")]
    public class pPositionChangedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required but starts null. Nothing builds a default position, so the sender must assign
        /// one before the event is written.
        /// </summary>
        private pMapPosition _player_position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pMapPosition player_position
        {
            get { return _player_position; }
            set { _player_position = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
