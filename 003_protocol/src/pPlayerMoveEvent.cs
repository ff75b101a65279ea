#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Another player moved.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPlayerMoveEvent")]
    public class pPlayerMoveEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// user_id and player_position are required and always written. player_position is null in
        /// a new instance until it is assigned.
        /// </summary>
        private long _user_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private pMapPosition _player_position;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"player_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pMapPosition player_position
        {
            get { return _player_position; }
            set { _player_position = value; }
        }

        private long? _time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long time
        {
            // Unset reads 0. timeSpecified tells an absent time from a sent 0.
            get { return _time ?? default(long); }
            set { _time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timeSpecified
        {
            get { return _time != null; }
            set { if (value == (_time == null)) _time = value ? this.time : (long?)null; }
        }
        private bool ShouldSerializetime() { return timeSpecified; }
        private void Resettime() { timeSpecified = false; }

        private int? _duration;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int duration
        {
            // Unset reads 0, like time. Check durationSpecified.
            get { return _duration ?? default(int); }
            set { _duration = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool durationSpecified
        {
            get { return _duration != null; }
            // Setting true on an unset field stores its zero value and sends it. Setting false
            // clears it. Setting it to its current state changes nothing.
            set { if (value == (_duration == null)) _duration = value ? this.duration : (int?)null; }
        }
        private bool ShouldSerializeduration() { return durationSpecified; }
        private void Resetduration() { durationSpecified = false; }

        private pMovementType? _type;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pMovementType type
        {
            // Unset reads as the pMovementType zero value. typeSpecified says whether a type was
            // sent.
            get { return _type ?? default(pMovementType); }
            set { _type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool typeSpecified
        {
            get { return _type != null; }
            set { if (value == (_type == null)) _type = value ? this.type : (pMovementType?)null; }
        }
        private bool ShouldSerializetype() { return typeSpecified; }
        private void Resettype() { typeSpecified = false; }

        private bool? _is_instant;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"is_instant", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_instant
        {
            // Unset reads false. is_instantSpecified tells it from a sent false.
            get { return _is_instant ?? default(bool); }
            set { _is_instant = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_instantSpecified
        {
            get { return _is_instant != null; }
            set { if (value == (_is_instant == null)) _is_instant = value ? this.is_instant : (bool?)null; }
        }
        private bool ShouldSerializeis_instant() { return is_instantSpecified; }
        private void Resetis_instant() { is_instantSpecified = false; }

        /// <summary>
        /// Keeps unknown fields read from the wire so they are written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
