#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The server signed the account out.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRemoteLogoutEvent")]
    public class pRemoteLogoutEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so even the enum's zero value is written, as a varint of its number.
        /// </summary>
        private pRemoteLogoutReason _reason;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pRemoteLogoutReason reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
