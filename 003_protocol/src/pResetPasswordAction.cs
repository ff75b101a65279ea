#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Asks for a password reset mail.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pResetPasswordAction")]
    public class pResetPasswordAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required field 1, but the getter returns null until set. Unlike the optional strings,
        /// there is no "" fallback.
        /// </summary>
        private string _email;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
