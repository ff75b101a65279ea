#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Respawns after death, at home or at the spawn.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRespawnAction")]
    public class pRespawnAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Absent reads as false, the same as an explicit false. at_homeSpecified tells the two
        /// apart.
        /// </summary>
        private bool? _at_home;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"at_home", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool at_home
        {
            get { return _at_home ?? default(bool); }
            set { _at_home = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool at_homeSpecified
        {
            get { return _at_home != null; }
            // Changes nothing unless presence flips. True on an absent field stores false, and
            // false clears it.
            set { if (value == (_at_home == null)) _at_home = value ? this.at_home : (bool?)null; }
        }
        private bool ShouldSerializeat_home() { return at_homeSpecified; }
        private void Resetat_home() { at_homeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
