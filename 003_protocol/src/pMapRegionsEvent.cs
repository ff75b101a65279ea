#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The regions of the map.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMapRegionsEvent")]
    public class pMapRegionsEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// There is no setter. The deserializer adds into this same list, and callers fill it with
        /// Add. An empty list writes nothing and reads back empty, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pMapRegion> _regions = new global::System.Collections.Generic.List<pMapRegion>();
        [global::ProtoBuf.ProtoMember(1, Name = @"regions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pMapRegion> regions
        {
            get { return _regions; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
