#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Rooms found by name.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFoundRoomListEvent")]
    public class pFoundRoomListEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No setter: deserializing fills this same list by appending. Each pRoom is its own
        /// field-1 entry, so zero rooms puts nothing on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pRoom> _rooms = new global::System.Collections.Generic.List<pRoom>();
        [global::ProtoBuf.ProtoMember(1, Name = @"rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
