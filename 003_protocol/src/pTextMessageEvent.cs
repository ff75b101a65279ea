/*
 * Holds a protobuf message with a required enum type, a repeated list of body strings and an
 * optional display timeout. The enum is written as a varint of its numeric value. The list is
 * created once and filled by appending. The timeout uses a nullable field so its absence can be
 * told apart from zero.
 */
namespace protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pTextMessageEvent")]
    public class pTextMessageEvent : global::ProtoBuf.IExtensible {
        private pTextMessageType _type;
        /// <summary>
        /// Never null and has no setter; clear or add to the existing list instead of replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _body = new global::System.Collections.Generic.List<string>();
        private int? _display_timeout;

        public pTextMessageEvent() 
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pTextMessageType type
        {
            get { return _type; }
            set { _type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, Name=@"body", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> body
        {
            get { return _body; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"display_timeout", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int display_timeout
        {
            // An absent timeout reads as 0; display_timeoutSpecified reports whether a value was
            // present.
            get { return _display_timeout ?? default(int); }
            set { _display_timeout = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool display_timeoutSpecified
        {
            get { return this._display_timeout != null; }
            set { if (value == (this._display_timeout == null)) this._display_timeout = value ? this.display_timeout : (int?)null; }
        }
        private bool ShouldSerializedisplay_timeout() { return display_timeoutSpecified; }
        private void Resetdisplay_timeout() { display_timeoutSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
