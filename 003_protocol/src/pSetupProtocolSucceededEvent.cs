#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The server accepted the protocol and sends its settings.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pSetupProtocolSucceededEvent")]
    public class pSetupProtocolSucceededEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required. The getter returns null on a new instance until settings are assigned.
        /// </summary>
        private pProtocolSettings _protocol_settings;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"protocol_settings", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pProtocolSettings protocol_settings
        {
            get { return _protocol_settings; }
            set { _protocol_settings = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
