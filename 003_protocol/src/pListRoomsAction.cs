#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Asks for a list of rooms.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pListRoomsAction")]
    public class pListRoomsAction : global::ProtoBuf.IExtensible
    {
        private pRoomListType _type;
        /// <summary>
        /// Required, so the list type is sent even at its zero value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pRoomListType type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Repeated longs, unpacked, with one tag each; an empty list sends nothing. There is no
        /// duplicate check, so repeated ids are kept as given.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _room_ids = new global::System.Collections.Generic.List<long>();
        [global::ProtoBuf.ProtoMember(2, Name = @"room_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> room_ids
        {
            get { return _room_ids; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
