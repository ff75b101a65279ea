#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A chat line of a player.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pChatEvent")]
    public class pChatEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so the text is always written, unlike source below.
        /// </summary>
        private string _message;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Optional with a null default. A null source is not written, and a receiver that gets no
        /// field 2 sees null here.
        /// </summary>
        private pPlayer _source = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPlayer source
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
