/*
 * Describes a room's state as a protobuf-net message: the room, an optional part of day and
 * weather, the player, and a list of subscribed chunk positions. The number and enum fields each
 * use a nullable backing field paired with a Specified property and a ShouldSerialize method, so
 * protobuf-net writes only values that were set. Object fields default to null, and the chunk list
 * is never null.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRoomDataEvent")]
    public class pRoomDataEvent : global::ProtoBuf.IExtensible
    {
        private pRoom _room = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRoom room
        {
            get { return _room; }
            set { _room = value; }
        }
        private long? _tick;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"tick", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.Obsolete]
        public long tick
        {
            get { return _tick ?? default(long); }
            set { _tick = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool tickSpecified
        {
            get { return _tick != null; }
            set { if (value == (_tick == null)) _tick = value ? this.tick : (long?)null; }
        }
        private bool ShouldSerializetick() { return tickSpecified; }
        private void Resettick() { tickSpecified = false; }

        private pPartOfDay? _fixed_part_of_day;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"fixed_part_of_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pPartOfDay fixed_part_of_day
        {
            // An unset value reads as the enum's zero value, which can be told apart from an
            // explicit zero only through fixed_part_of_daySpecified.
            get { return _fixed_part_of_day ?? default(pPartOfDay); }
            set { _fixed_part_of_day = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fixed_part_of_daySpecified
        {
            get { return _fixed_part_of_day != null; }
            set { if (value == (_fixed_part_of_day == null)) _fixed_part_of_day = value ? this.fixed_part_of_day : (pPartOfDay?)null; }
        }
        private bool ShouldSerializefixed_part_of_day() { return fixed_part_of_daySpecified; }
        private void Resetfixed_part_of_day() { fixed_part_of_daySpecified = false; }

        private pWeatherState? _weather;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"weather", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pWeatherState weather
        {
            // Unlike the other optional fields, an unset weather reads as CLEAR rather than the
            // enum's zero value.
            get { return _weather ?? pWeatherState.CLEAR; }
            set { _weather = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool weatherSpecified
        {
            get { return _weather != null; }
            // Setting this to true on an unset field stores CLEAR, because the value comes from
            // the getter's fallback; for example, a fresh event with weatherSpecified = true sends
            // CLEAR on the wire.
            set { if (value == (_weather == null)) _weather = value ? this.weather : (pWeatherState?)null; }
        }
        private bool ShouldSerializeweather() { return weatherSpecified; }
        private void Resetweather() { weatherSpecified = false; }

        private pPlayer _player = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPlayer player
        {
            get { return _player; }
            set { _player = value; }
        }
        /// <summary>
        /// Read-only and created with the object, so it is never null; protobuf-net fills it
        /// through the getter when reading, adding to any entries already in it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pChunkPosition> _subscribed_chunks = new global::System.Collections.Generic.List<pChunkPosition>();
        /// <summary>
        /// A repeated field: an empty list writes nothing for field 6, and each element is written
        /// as its own entry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"subscribed_chunks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pChunkPosition> subscribed_chunks
        {
            get { return _subscribed_chunks; }
        }
        /// <summary>
        /// Keeps undeclared wire fields, created on demand when createIfMissing is true, so they
        /// are written back out with the message.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
