#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A friend changed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFriendUpdatedEvent")]
    public class pFriendUpdatedEvent : global::ProtoBuf.IExtensible
    {
        private pFriend _friend;
        /// <summary>
        /// Required nested pFriend carrying the changed data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pFriend friend
        {
            get { return _friend; }
            set { _friend = value; }
        }

        private bool? _show_alert;
        /// <summary>
        /// Optional: absent reads as false, the same as an explicit false. show_alertSpecified is
        /// the only way to tell them apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"show_alert", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool show_alert
        {
            get { return _show_alert ?? default(bool); }
            set { _show_alert = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool show_alertSpecified
        {
            get { return _show_alert != null; }
            set { if (value == (_show_alert == null)) _show_alert = value ? this.show_alert : (bool?)null; }
        }
        /// <summary>
        /// Returns false while unset, so a fresh object writes only field 1.
        /// </summary>
        private bool ShouldSerializeshow_alert() { return show_alertSpecified; }
        private void Resetshow_alert() { show_alertSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
