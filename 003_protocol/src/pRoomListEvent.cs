#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A list of rooms.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRoomListEvent")]
    public class pRoomListEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required. It names which list the rooms belong to and is written even at the enum's zero
        /// value.
        /// </summary>
        private pRoomListType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pRoomListType type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Never null and has no setter. An empty list is not written, so an empty room list and a
        /// missing one arrive alike.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pRoom> _rooms = new global::System.Collections.Generic.List<pRoom>();
        [global::ProtoBuf.ProtoMember(2, Name = @"rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pRoom> rooms
        {
            get { return _rooms; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
