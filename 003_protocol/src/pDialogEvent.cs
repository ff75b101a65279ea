/*
 * Holds a protobuf message with an optional integer id, text, a repeated list of buttons, an
 * optional nested task, an entity id and an animation name. Each optional scalar or string sits in
 * a nullable field so the message can tell "not sent" from a zero or empty value. The public
 * getter hides this by returning the default, while the Specified property and the
 * ShouldSerialize/Reset pair expose and control presence for protobuf-net. The nested task relies
 * on null alone for absence.
 */
namespace protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pDialogEvent")]
    public class pDialogEvent : global::ProtoBuf.IExtensible {
        private int? _dialog_id;
        private string _msg;
        /// <summary>
        /// Readonly and created up front, so buttons is never null; an empty list means no buttons,
        /// and reading a message appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pDialogButton> _buttons = new global::System.Collections.Generic.List<pDialogButton>();
        private pTask _task = null;
        private long? _entity_id;
        private string _animation;

        public pDialogEvent() 
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dialog_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dialog_id
        {
            get { return _dialog_id ?? default(int); }
            set { _dialog_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dialog_idSpecified
        {
            get { return this._dialog_id != null; }
            // Changes state only when the request differs from current presence. Setting true on
            // an absent field stores the getter's default, so the field becomes present with value
            // 0. Setting false on a present field clears it to null. Any other case does nothing.
            set { if (value == (this._dialog_id == null)) this._dialog_id = value ? this.dialog_id : (int?)null; }
        }
        /// <summary>
        /// protobuf-net calls this by naming convention to decide whether to write field 1, so an
        /// unset id is left out of the output rather than sent as 0.
        /// </summary>
        private bool ShouldSerializedialog_id() { return dialog_idSpecified; }
        private void Resetdialog_id() { dialog_idSpecified = false; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string msg
        {
            // Returns an empty string when absent, so callers never see null; use msgSpecified to
            // learn whether text was actually sent.
            get { return _msg ?? ""; }
            set { _msg = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool msgSpecified
        {
            get { return this._msg != null; }
            set { if (value == (this._msg == null)) this._msg = value ? this.msg : (string)null; }
        }
        private bool ShouldSerializemsg() { return msgSpecified; }
        private void Resetmsg() { msgSpecified = false; }

        [global::ProtoBuf.ProtoMember(3, Name=@"buttons", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pDialogButton> buttons
        {
            get { return _buttons; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"task", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pTask task
        {
            get { return _task; }
            set { _task = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long entity_id
        {
            get { return _entity_id ?? default(long); }
            set { _entity_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool entity_idSpecified
        {
            get { return this._entity_id != null; }
            set { if (value == (this._entity_id == null)) this._entity_id = value ? this.entity_id : (long?)null; }
        }
        private bool ShouldSerializeentity_id() { return entity_idSpecified; }
        private void Resetentity_id() { entity_idSpecified = false; }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"animation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string animation
        {
            get { return _animation ?? ""; }
            set { _animation = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool animationSpecified
        {
            get { return this._animation != null; }
            set { if (value == (this._animation == null)) this._animation = value ? this.animation : (string)null; }
        }
        private bool ShouldSerializeanimation() { return animationSpecified; }
        private void Resetanimation() { animationSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
