#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The products sold through the platform's store.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pInappsUpdatedEvent")]
    public class pInappsUpdatedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each pInapp is written as a nested message under its own tag. There is no setter, so
        /// fill or clear the list in place. Merging into an existing instance appends rather than
        /// replaces, and an empty list sends nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pInapp> _inapps = new global::System.Collections.Generic.List<pInapp>();
        [global::ProtoBuf.ProtoMember(1, Name = @"inapps", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pInapp> inapps
        {
            get { return _inapps; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
