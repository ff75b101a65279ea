#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A user ended the friendship.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFriendshipCancelledEvent")]
    public class pFriendshipCancelledEvent : global::ProtoBuf.IExtensible
    {
        private pUser _source;
        /// <summary>
        /// The user who ended it, as a required nested pUser under field 1. The receiver has no
        /// other field to learn who it was.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pUser source
        {
            get { return _source; }
            set { _source = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
