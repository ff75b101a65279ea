#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Rents chunks for a number of days.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRentChunksAction")]
    public class pRentChunksAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Read-only and never null, and deserializing appends to this list. An empty list writes
        /// nothing, and duplicate positions are kept as given.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pChunkPosition> _chunk_positions = new global::System.Collections.Generic.List<pChunkPosition>();
        [global::ProtoBuf.ProtoMember(1, Name = @"chunk_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pChunkPosition> chunk_positions
        {
            get { return _chunk_positions; }
        }

        /// <summary>
        /// Unset days reads as 0. daysSpecified tells a missing count from an explicit 0.
        /// </summary>
        private int? _days;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int days
        {
            get { return _days ?? default(int); }
            set { _days = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool daysSpecified
        {
            get { return _days != null; }
            set { if (value == (_days == null)) _days = value ? this.days : (int?)null; }
        }
        private bool ShouldSerializedays() { return daysSpecified; }
        private void Resetdays() { daysSpecified = false; }

        /// <summary>
        /// Unset reads as false. A false assigned on purpose is written, while an untouched false
        /// is not, and only is_bonusSpecified shows which.
        /// </summary>
        private bool? _is_bonus;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"is_bonus", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_bonus
        {
            get { return _is_bonus ?? default(bool); }
            set { _is_bonus = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_bonusSpecified
        {
            get { return _is_bonus != null; }
            set { if (value == (_is_bonus == null)) _is_bonus = value ? this.is_bonus : (bool?)null; }
        }
        private bool ShouldSerializeis_bonus() { return is_bonusSpecified; }
        private void Resetis_bonus() { is_bonusSpecified = false; }

        /// <summary>
        /// Holds fields this contract does not declare, so they survive a read and re-write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
