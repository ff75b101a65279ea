#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Something exploded.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pExplosionEvent")]
    public class pExplosionEvent : global::ProtoBuf.IExtensible
    {
        private pMapPosition _position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pMapPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        private float? _power;
        /// <summary>
        /// FixedSize writes power as four raw bytes whatever its value, not as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"power", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float power
        {
            // Absent power reads as 0.0. Only powerSpecified tells that apart from a sent 0.0, and
            // a 0.0 is sent only when that flag is true.
            get { return _power ?? default(float); }
            set { _power = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool powerSpecified
        {
            get { return _power != null; }
            set { if (value == (_power == null)) _power = value ? this.power : (float?)null; }
        }
        private bool ShouldSerializepower() { return powerSpecified; }
        private void Resetpower() { powerSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
