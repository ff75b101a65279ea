#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The friends of the account.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFriendListEvent")]
    public class pFriendListEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Always non-null and filled in place by the reader. Each friend is a separate field-1
        /// record, so an empty list is a zero-byte message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pFriend> _list = new global::System.Collections.Generic.List<pFriend>();
        [global::ProtoBuf.ProtoMember(1, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pFriend> list
        {
            get { return _list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
