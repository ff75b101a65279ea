#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The blocks of a chunk, its open block entities and its renting.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pChunkDataEvent")]
    public class pChunkDataEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The position is a nested message written length-prefixed under tag 1. Every other field
        /// of this event refers to this chunk.
        /// </summary>
        private pChunkPosition _chunk_position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pChunkPosition chunk_position
        {
            get { return _chunk_position; }
            set { _chunk_position = value; }
        }

        /// <summary>
        /// Optional. When it is absent, the property returns null rather than an empty array.
        /// </summary>
        private byte[] _packed_tdls;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"packed_tdls", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] packed_tdls
        {
            // The "?? null" adds nothing, so an unset field reads as null.
            get { return _packed_tdls ?? null; }
            set { _packed_tdls = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool packed_tdlsSpecified
        {
            get { return _packed_tdls != null; }
            // For this array, setting packed_tdlsSpecified to true while the array is null leaves
            // it null and still unspecified. Only assigning an array marks it as sent.
            set { if (value == (_packed_tdls == null)) _packed_tdls = value ? this.packed_tdls : (byte[])null; }
        }
        /// <summary>
        /// protobuf-net writes tag 2 only when an array is present. An empty array is present and
        /// is written as zero-length bytes.
        /// </summary>
        private bool ShouldSerializepacked_tdls() { return packed_tdlsSpecified; }
        private void Resetpacked_tdls() { packed_tdlsSpecified = false; }

        /// <summary>
        /// When changes_ttl is unset, it reads 0, the same as a sent 0. Check changes_ttlSpecified
        /// to tell them apart.
        /// </summary>
        private int? _changes_ttl;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"changes_ttl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int changes_ttl
        {
            get { return _changes_ttl ?? default(int); }
            set { _changes_ttl = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool changes_ttlSpecified
        {
            get { return _changes_ttl != null; }
            // Setting true on an unset field stores 0. Setting false makes it unsent again.
            set { if (value == (_changes_ttl == null)) _changes_ttl = value ? this.changes_ttl : (int?)null; }
        }
        private bool ShouldSerializechanges_ttl() { return changes_ttlSpecified; }
        private void Resetchanges_ttl() { changes_ttlSpecified = false; }

        /// <summary>
        /// An absent is_rentable reads false. is_rentableSpecified shows whether the sender set it
        /// at all.
        /// </summary>
        private bool? _is_rentable;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"is_rentable", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_rentable
        {
            get { return _is_rentable ?? default(bool); }
            set { _is_rentable = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_rentableSpecified
        {
            get { return _is_rentable != null; }
            set { if (value == (_is_rentable == null)) _is_rentable = value ? this.is_rentable : (bool?)null; }
        }
        private bool ShouldSerializeis_rentable() { return is_rentableSpecified; }
        private void Resetis_rentable() { is_rentableSpecified = false; }

        /// <summary>
        /// Same pattern as is_rentable. The field is written only once it has been assigned, even
        /// when it is assigned false.
        /// </summary>
        private bool? _is_spawn;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"is_spawn", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_spawn
        {
            get { return _is_spawn ?? default(bool); }
            set { _is_spawn = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_spawnSpecified
        {
            get { return _is_spawn != null; }
            set { if (value == (_is_spawn == null)) _is_spawn = value ? this.is_spawn : (bool?)null; }
        }
        private bool ShouldSerializeis_spawn() { return is_spawnSpecified; }
        private void Resetis_spawn() { is_spawnSpecified = false; }

        /// <summary>
        /// The list has no setter, so deserialization adds into this instance. An empty list writes
        /// nothing, so a receiver cannot tell empty from absent. Each element goes out as its own
        /// tag 6 entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pBlockEntity> _open_block_entities = new global::System.Collections.Generic.List<pBlockEntity>();
        [global::ProtoBuf.ProtoMember(6, Name = @"open_block_entities", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pBlockEntity> open_block_entities
        {
            get { return _open_block_entities; }
        }

        /// <summary>
        /// A renter id of 0 is also what an unset field reads. Use renter_idSpecified to know
        /// whether a renter was sent.
        /// </summary>
        private long? _renter_id;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"renter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long renter_id
        {
            get { return _renter_id ?? default(long); }
            set { _renter_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool renter_idSpecified
        {
            get { return _renter_id != null; }
            set { if (value == (_renter_id == null)) _renter_id = value ? this.renter_id : (long?)null; }
        }
        private bool ShouldSerializerenter_id() { return renter_idSpecified; }
        private void Resetrenter_id() { renter_idSpecified = false; }

        /// <summary>
        /// A plain varint, so a negative value takes ten bytes. When it is unset, it reads 0.
        /// </summary>
        private long? _rent_time_left;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"rent_time_left", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            set { if (value == (_rent_time_left == null)) _rent_time_left = value ? this.rent_time_left : (long?)null; }
        }
        private bool ShouldSerializerent_time_left() { return rent_time_leftSpecified; }
        private void Resetrent_time_left() { rent_time_leftSpecified = false; }

        /// <summary>
        /// Written only after it has been assigned. Until then it reads 0, the same as a sent zero
        /// price.
        /// </summary>
        private long? _daily_rent_price;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"daily_rent_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Keeps fields this class does not know, so a decoded message can be written out again
        /// without losing them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
