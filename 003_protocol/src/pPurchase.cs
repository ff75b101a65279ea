#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A product the account has bought.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPurchase")]
    public class pPurchase : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unset reads as 0 through product_id, so a real id of 0 and a missing one look alike. Use
        /// product_idSpecified to tell them apart.
        /// </summary>
        private long? _product_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"product_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long product_id
        {
            get { return _product_id ?? default(long); }
            set { _product_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool product_idSpecified
        {
            get { return _product_id != null; }
            // Turning it on while unset stores 0, and turning it off clears the value. Setting it
            // to its current state changes nothing.
            set { if (value == (_product_id == null)) _product_id = value ? this.product_id : (long?)null; }
        }
        private bool ShouldSerializeproduct_id() { return product_idSpecified; }
        private void Resetproduct_id() { product_idSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
