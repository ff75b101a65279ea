#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The text of a sign.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pSign")]
    public class pSign : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Optional. Absent reads as "", so a sign with no title and one with an empty title look
        /// alike unless titleSpecified is checked.
        /// </summary>
        private string _title;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title ?? ""; }
            set { _title = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool titleSpecified
        {
            get { return _title != null; }
            // Acts only when presence changes. True on an absent title stores "", and false clears
            // it.
            set { if (value == (_title == null)) _title = value ? this.title : (string)null; }
        }
        private bool ShouldSerializetitle() { return titleSpecified; }
        private void Resettitle() { titleSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
