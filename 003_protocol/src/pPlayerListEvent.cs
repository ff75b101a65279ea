#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The players of the map.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPlayerListEvent")]
    public class pPlayerListEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Get-only list filled by appending on read. An empty list writes nothing, so a message
        /// with no players arrives as an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pPlayer> _players = new global::System.Collections.Generic.List<pPlayer>();
        [global::ProtoBuf.ProtoMember(1, Name = @"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pPlayer> players
        {
            get { return _players; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
