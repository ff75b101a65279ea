#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A position on the map: the chunk, the position inside it in blocks, and the view angles.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMapPosition")]
    public class pMapPosition : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null when not sent. x, y and z are positions inside this chunk, so they are read
        /// together with it.
        /// </summary>
        private pChunkPosition _chunk_position = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChunkPosition chunk_position
        {
            get { return _chunk_position; }
            set { _chunk_position = value; }
        }

        /// <summary>
        /// Floats use fixed 4-byte encoding. Each set coordinate costs 5 bytes with its key
        /// whatever its value, e.g. x = 1.5 or x = 0.
        /// </summary>
        private float? _x;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float x
        {
            get { return _x ?? default(float); }
            set { _x = value; }
        }
        /// <summary>
        /// An unset coordinate reads 0, the same as a real 0. Check xSpecified, ySpecified and
        /// zSpecified before relying on a value.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool xSpecified
        {
            get { return _x != null; }
            set { if (value == (_x == null)) _x = value ? this.x : (float?)null; }
        }
        private bool ShouldSerializex() { return xSpecified; }
        private void Resetx() { xSpecified = false; }

        private float? _y;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float y
        {
            get { return _y ?? default(float); }
            set { _y = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ySpecified
        {
            get { return _y != null; }
            set { if (value == (_y == null)) _y = value ? this.y : (float?)null; }
        }
        private bool ShouldSerializey() { return ySpecified; }
        private void Resety() { ySpecified = false; }

        private float? _z;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float z
        {
            get { return _z ?? default(float); }
            set { _z = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool zSpecified
        {
            get { return _z != null; }
            set { if (value == (_z == null)) _z = value ? this.z : (float?)null; }
        }
        private bool ShouldSerializez() { return zSpecified; }
        private void Resetz() { zSpecified = false; }

        /// <summary>
        /// pitch and yaw are varint ints. yaw = 90 takes 2 bytes with the key, while yaw = -90
        /// takes 11, because negative ints are sign-extended to 64 bits.
        /// </summary>
        private int? _pitch;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"pitch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pitch
        {
            get { return _pitch ?? default(int); }
            set { _pitch = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool pitchSpecified
        {
            get { return _pitch != null; }
            set { if (value == (_pitch == null)) _pitch = value ? this.pitch : (int?)null; }
        }
        private bool ShouldSerializepitch() { return pitchSpecified; }
        private void Resetpitch() { pitchSpecified = false; }

        private int? _yaw;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"yaw", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int yaw
        {
            get { return _yaw ?? default(int); }
            set { _yaw = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool yawSpecified
        {
            get { return _yaw != null; }
            set { if (value == (_yaw == null)) _yaw = value ? this.yaw : (int?)null; }
        }
        private bool ShouldSerializeyaw() { return yawSpecified; }
        private void Resetyaw() { yawSpecified = false; }

        /// <summary>
        /// Keeps fields this class does not declare so they survive a round trip. It is created
        /// only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
