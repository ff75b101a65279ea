#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A chunk rented by the player.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRentedChunk")]
    public class pRentedChunk : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required field 1. The getter returns null on a new instance until a position is
        /// assigned.
        /// </summary>
        private pChunkPosition _position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pChunkPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Absent reads as 0. Test rent_time_leftSpecified to tell a missing time from one that has
        /// run out.
        /// </summary>
        private long? _rent_time_left;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rent_time_left", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long rent_time_left
        {
            get { return _rent_time_left ?? default(long); }
            set { _rent_time_left = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool rent_time_leftSpecified
        {
            get { return _rent_time_left != null; }
            // Acts only when presence changes. True on an absent field stores 0 and false drops
            // the value; true on a present field keeps it.
            set { if (value == (_rent_time_left == null)) _rent_time_left = value ? this.rent_time_left : (long?)null; }
        }
        /// <summary>
        /// The serializer finds this pair by name. Renaming it breaks the presence check for this
        /// field.
        /// </summary>
        private bool ShouldSerializerent_time_left() { return rent_time_leftSpecified; }
        private void Resetrent_time_left() { rent_time_leftSpecified = false; }

        private long? _daily_rent_price;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"daily_rent_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long daily_rent_price
        {
            get { return _daily_rent_price ?? default(long); }
            set { _daily_rent_price = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool daily_rent_priceSpecified
        {
            get { return _daily_rent_price != null; }
            set { if (value == (_daily_rent_price == null)) _daily_rent_price = value ? this.daily_rent_price : (long?)null; }
        }
        private bool ShouldSerializedaily_rent_price() { return daily_rent_priceSpecified; }
        private void Resetdaily_rent_price() { daily_rent_priceSpecified = false; }

        /// <summary>
        /// Absent reads as "", so an empty title and no title look alike unless titleSpecified is
        /// checked.
        /// </summary>
        private string _title;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title ?? ""; }
            set { _title = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool titleSpecified
        {
            get { return _title != null; }
            set { if (value == (_title == null)) _title = value ? this.title : (string)null; }
        }
        private bool ShouldSerializetitle() { return titleSpecified; }
        private void Resettitle() { titleSpecified = false; }

        /// <summary>
        /// Absent reads as false. Assigning false still marks the field present, so it is then
        /// written.
        /// </summary>
        private bool? _is_bonus;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"is_bonus", DataFormat = global::ProtoBuf.DataFormat.Default)]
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

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
