#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Likes a room.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRateRoomAction")]
    public class pRateRoomAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required and written even when 0.
        /// </summary>
        private long _room_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        /// <summary>
        /// Required. The code puts no bounds on rating, so any int is written. A negative value
        /// takes ten bytes as a varint.
        /// </summary>
        private int _rating;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"rating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
