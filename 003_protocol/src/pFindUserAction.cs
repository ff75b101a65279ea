#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Looks for users by nickname.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFindUserAction")]
    public class pFindUserAction : global::ProtoBuf.IExtensible
    {
        private string _nickname;
        /// <summary>
        /// Required and length-prefixed: an empty nickname is still written, as a zero-length
        /// string, where an unset optional field would be left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
