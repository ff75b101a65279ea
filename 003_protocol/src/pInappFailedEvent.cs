#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An in-app purchase could not be credited.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pInappFailedEvent")]
    public class pInappFailedEvent : global::ProtoBuf.IExtensible
    {
        private ActionError _error_code;
        /// <summary>
        /// Required, so it is written even when the enum is at its zero value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ActionError error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private string _receipt;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"receipt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string receipt
        {
            // An absent receipt reads as ""; use receiptSpecified to know whether one was sent.
            get { return _receipt ?? ""; }
            set { _receipt = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool receiptSpecified
        {
            get { return _receipt != null; }
            set { if (value == (_receipt == null)) _receipt = value ? this.receipt : (string)null; }
        }
        private bool ShouldSerializereceipt() { return receiptSpecified; }
        private void Resetreceipt() { receiptSpecified = false; }

        private bool? _should_retry;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"should_retry", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool should_retry
        {
            // Absent reads as false, the same as an explicit false; should_retrySpecified tells
            // the two apart.
            get { return _should_retry ?? default(bool); }
            set { _should_retry = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool should_retrySpecified
        {
            get { return _should_retry != null; }
            // Changes state only when the flag differs. True on an absent value stores false and
            // sends it; false drops it from the wire.
            set { if (value == (_should_retry == null)) _should_retry = value ? this.should_retry : (bool?)null; }
        }
        private bool ShouldSerializeshould_retry() { return should_retrySpecified; }
        private void Resetshould_retry() { should_retrySpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
