#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Picking up an item failed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPickItemFailedEvent")]
    public class pPickItemFailedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required with no Specified flag, so the enum's zero value is also sent.
        /// </summary>
        private ActionError _error_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ActionError error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        private long? _entity_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long entity_id
        {
            // Reads 0 when the sender left the id out. Test entity_idSpecified before treating 0
            // as an entity id.
            get { return _entity_id ?? default(long); }
            set { _entity_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool entity_idSpecified
        {
            get { return _entity_id != null; }
            // Setting true on an unset id stores 0 and sends it. Setting false clears it so it is
            // not written.
            set { if (value == (_entity_id == null)) _entity_id = value ? this.entity_id : (long?)null; }
        }
        private bool ShouldSerializeentity_id() { return entity_idSpecified; }
        private void Resetentity_id() { entity_idSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
