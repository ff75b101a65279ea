/*
 * Reports a successful registration as a protobuf-net message carrying optional login credentials.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRegisterSucceededEvent")]
    public class pRegisterSucceededEvent : global::ProtoBuf.IExtensible
    {
        private pLoginCredentials _login_credentials = null;
        /// <summary>
        /// Only field number 4 is declared, so data read under any other number goes to the
        /// extension object instead of a property; a message without credentials reads back with
        /// this property null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"login_credentials", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pLoginCredentials login_credentials
        {
            get { return _login_credentials; }
            set { _login_credentials = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
