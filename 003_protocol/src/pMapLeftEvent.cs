/*
 * Carries the outcome of leaving a map as a protobuf-net message: a required flag and an optional
 * room, which stays null unless it is set or read from the wire.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMapLeftEvent")]
    public class pMapLeftEvent : global::ProtoBuf.IExtensible
    {
        private bool _is_room_accessible;
        /// <summary>
        /// Required, so protobuf-net writes field 1 on every serialize, false included, instead of
        /// leaving out a default value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"is_room_accessible", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_room_accessible
        {
            get { return _is_room_accessible; }
            set { _is_room_accessible = value; }
        }
        private pRoom _next_room = null;
        /// <summary>
        /// Because the default is null, a message without field 2 reads back with next_room null,
        /// so callers must check it before use.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"next_room", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRoom next_room
        {
            get { return _next_room; }
            set { _next_room = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
