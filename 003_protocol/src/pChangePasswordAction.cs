#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Changes the account's password.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pChangePasswordAction")]
    public class pChangePasswordAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The tag numbers, not the property names, tell the two strings apart. Swapping tags 1 and
        /// 2 would make the receiver read the new password as the old one.
        /// </summary>
        private string _old_password;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"old_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string old_password
        {
            get { return _old_password; }
            set { _old_password = value; }
        }

        private string _new_password;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"new_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string new_password
        {
            get { return _new_password; }
            set { _new_password = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
