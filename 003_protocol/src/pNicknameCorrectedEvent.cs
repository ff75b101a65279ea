#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The server changed the nickname.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pNicknameCorrectedEvent")]
    public class pNicknameCorrectedEvent : global::ProtoBuf.IExtensible
    {
        private string _old_value;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"old_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string old_value
        {
            // Returns "" when the field was never set, so an empty string cannot be told from an
            // absent one; old_valueSpecified tells them apart.
            get { return _old_value ?? ""; }
            set { _old_value = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool old_valueSpecified
        {
            get { return _old_value != null; }
            // Setting true on an unset field stores "", which is then written. Setting false drops
            // the value. Setting the current state changes nothing.
            set { if (value == (_old_value == null)) _old_value = value ? this.old_value : (string)null; }
        }
        /// <summary>
        /// The serializer finds ShouldSerialize and Reset methods by name; renaming the property
        /// without them stops unset fields being skipped.
        /// </summary>
        private bool ShouldSerializeold_value() { return old_valueSpecified; }
        private void Resetold_value() { old_valueSpecified = false; }

        private string _new_value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"new_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string new_value
        {
            // Same "" fallback as old_value. Assigning null makes new_valueSpecified false.
            get { return _new_value ?? ""; }
            set { _new_value = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool new_valueSpecified
        {
            get { return _new_value != null; }
            set { if (value == (_new_value == null)) _new_value = value ? this.new_value : (string)null; }
        }
        private bool ShouldSerializenew_value() { return new_valueSpecified; }
        private void Resetnew_value() { new_valueSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
