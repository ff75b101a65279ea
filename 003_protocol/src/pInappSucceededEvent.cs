#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An in-app purchase was credited.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pInappSucceededEvent")]
    public class pInappSucceededEvent : global::ProtoBuf.IExtensible
    {
        private string _receipt;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"receipt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string receipt
        {
            // Absent reads as "", so check receiptSpecified rather than testing for empty.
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

        /// <summary>
        /// Repeated, not packed, so each id goes with its own tag. The list is readonly with no
        /// setter, so deserializing into an existing instance appends to it. An empty list writes
        /// nothing, the same as absent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _inapp_id = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"inapp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> inapp_id
        {
            get { return _inapp_id; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
