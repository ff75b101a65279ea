#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Changes what a friend may do.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pChangeFriendPermissionsAction")]
    public class pChangeFriendPermissionsAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required: this id is written even when it is zero, and tag 1 must stay fixed for peers
        /// to read it.
        /// </summary>
        private long _friend_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"friend_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long friend_id
        {
            get { return _friend_id; }
            set { _friend_id = value; }
        }

        /// <summary>
        /// Sent as a plain varint. A value with the sign bit set counts as negative and takes ten
        /// bytes.
        /// </summary>
        private int _permissions;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"permissions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int permissions
        {
            get { return _permissions; }
            set { _permissions = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
