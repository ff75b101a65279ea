#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Another player acted with the item in hand.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pHandEvent")]
    public class pHandEvent : global::ProtoBuf.IExtensible
    {
        private long _user_id;
        /// <summary>
        /// Required, so it is always written, even when 0. It is a twos-complement varint, so a
        /// negative id costs ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private HandGesture _gesture;
        /// <summary>
        /// Also required, so the gesture's zero value is sent rather than left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"gesture", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public HandGesture gesture
        {
            get { return _gesture; }
            set { _gesture = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
