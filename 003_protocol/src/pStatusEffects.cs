#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The status effects of an entity.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pStatusEffects")]
    public class pStatusEffects : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each effect goes out as its own field 1 entry, in list order. An empty list writes
        /// nothing and reads back empty, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pStatusEffect> _status_effects = new global::System.Collections.Generic.List<pStatusEffect>();
        [global::ProtoBuf.ProtoMember(1, Name = @"status_effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pStatusEffect> status_effects
        {
            get { return _status_effects; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
