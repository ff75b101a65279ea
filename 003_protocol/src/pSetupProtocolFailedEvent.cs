#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The server refused the protocol, for example for an old client.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pSetupProtocolFailedEvent")]
    public class pSetupProtocolFailedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so it is written even when it is the enum's zero value.
        /// </summary>
        private ActionError _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ActionError error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        /// <summary>
        /// Absent reads as "". Test market_urlSpecified before using it as a link, since "" covers
        /// both a missing value and an empty one that was sent.
        /// </summary>
        private string _market_url;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"market_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string market_url
        {
            get { return _market_url ?? ""; }
            set { _market_url = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool market_urlSpecified
        {
            get { return _market_url != null; }
            // Acts only when presence changes. True on an absent field stores "", and false clears
            // it.
            set { if (value == (_market_url == null)) _market_url = value ? this.market_url : (string)null; }
        }
        private bool ShouldSerializemarket_url() { return market_urlSpecified; }
        private void Resetmarket_url() { market_urlSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
