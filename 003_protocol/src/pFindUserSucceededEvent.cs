#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Users found by nickname.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFindUserSucceededEvent")]
    public class pFindUserSucceededEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly and created up front, so result is never null and the reader appends into it.
        /// An empty list writes nothing, so no matches reads back as empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pUser> _result = new global::System.Collections.Generic.List<pUser>();
        [global::ProtoBuf.ProtoMember(1, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pUser> result
        {
            get { return _result; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
