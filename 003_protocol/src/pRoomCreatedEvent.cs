/*
 * Wraps a single required nested room in a protobuf message. The room reference has no default and
 * stays null on a new instance until set, and any unknown fields are kept in the lazily created
 * extension object.
 */
namespace protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pRoomCreatedEvent")]
    public class pRoomCreatedEvent : global::ProtoBuf.IExtensible {
        private pRoom _room;

        public pRoomCreatedEvent() 
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
