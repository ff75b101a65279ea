#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Tells the server the player is away.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pDeactivatePlayerAction")]
    public class pDeactivatePlayerAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Optional. It is written only after being assigned, and an absent force reads false.
        /// </summary>
        private bool? _force;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"force", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool force
        {
            get { return _force ?? default(bool); }
            set { _force = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool forceSpecified
        {
            get { return _force != null; }
            // Setting true on an unset field stores false, and setting false makes it unsent
            // again.
            set { if (value == (_force == null)) _force = value ? this.force : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net calls this to decide whether tag 1 goes out.
        /// </summary>
        private bool ShouldSerializeforce() { return forceSpecified; }
        private void Resetforce() { forceSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
