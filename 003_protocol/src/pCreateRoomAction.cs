#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Creates a room.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pCreateRoomAction")]
    public class pCreateRoomAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The room is a nested message written length-prefixed under tag 1.
        /// </summary>
        private pRoom _room;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pRoom room
        {
            get { return _room; }
            set { _room = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
