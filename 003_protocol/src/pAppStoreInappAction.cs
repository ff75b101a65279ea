#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Reports an App Store in-app purchase.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pAppStoreInappAction")]
    public class pAppStoreInappAction : global::ProtoBuf.IExtensible
    {
        private string _receipt;
        /// <summary>
        /// Field 1 is required. The receipt is carried as a string as the store gave it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"receipt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string receipt
        {
            get { return _receipt; }
            set { _receipt = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
