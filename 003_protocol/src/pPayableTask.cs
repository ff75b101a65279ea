#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// A task that pays coins, such as following a page or watching a video.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pPayableTask")]
    public class pPayableTask : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Every field here is optional. Each nullable backing field stays null until set, and null
        /// fields are not written.
        /// </summary>
        private pPayableTaskType? _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pPayableTaskType type
        {
            // Unset reads as the enum's zero value. Check typeSpecified to tell that from a sent
            // zero.
            get { return _type ?? default(pPayableTaskType); }
            set { _type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool typeSpecified
        {
            get { return _type != null; }
            // Setting true on an unset field stores the current getter value, here the enum's zero
            // value, which is then sent.
            set { if (value == (_type == null)) _type = value ? this.type : (pPayableTaskType?)null; }
        }
        /// <summary>
        /// The serializer looks these methods up by name, so each ShouldSerialize and Reset pair
        /// must keep the member name as suffix.
        /// </summary>
        private bool ShouldSerializetype() { return typeSpecified; }
        private void Resettype() { typeSpecified = false; }

        private long? _reward_coins;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"reward_coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long reward_coins
        {
            get { return _reward_coins ?? default(long); }
            // Any assignment, even 0, marks the field present and gets it written.
            set { _reward_coins = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool reward_coinsSpecified
        {
            get { return _reward_coins != null; }
            set { if (value == (_reward_coins == null)) _reward_coins = value ? this.reward_coins : (long?)null; }
        }
        private bool ShouldSerializereward_coins() { return reward_coinsSpecified; }
        private void Resetreward_coins() { reward_coinsSpecified = false; }

        private string _url;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"url", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string url
        {
            // Unset url and image_url read as "", not null.
            get { return _url ?? ""; }
            set { _url = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool urlSpecified
        {
            get { return _url != null; }
            // Setting true stores "", so an empty url is then sent. Setting false clears it.
            set { if (value == (_url == null)) _url = value ? this.url : (string)null; }
        }
        private bool ShouldSerializeurl() { return urlSpecified; }
        private void Reseturl() { urlSpecified = false; }

        private string _image_url;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"image_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string image_url
        {
            get { return _image_url ?? ""; }
            set { _image_url = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool image_urlSpecified
        {
            get { return _image_url != null; }
            set { if (value == (_image_url == null)) _image_url = value ? this.image_url : (string)null; }
        }
        private bool ShouldSerializeimage_url() { return image_urlSpecified; }
        private void Resetimage_url() { image_urlSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
