#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Sends a chat line to the map.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pChatAction")]
    public class pChatAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Sent as a length-prefixed UTF-8 string under tag 1. Being required, it is written on
        /// every serialization.
        /// </summary>
        private string _message;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
