#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Acts with the item in hand, or selects a hotbar slot.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pHandAction")]
    public class pHandAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// All three fields are optional, so one message can carry a gesture, a slot, an item or
        /// any mix of them. An absent gesture reads as the enum's zero member; check
        /// gestureSpecified.
        /// </summary>
        private HandGesture? _gesture;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"gesture", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public HandGesture gesture
        {
            get { return _gesture ?? default(HandGesture); }
            set { _gesture = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gestureSpecified
        {
            get { return _gesture != null; }
            // Setting the flag true while unset stores the zero gesture and sends it.
            set { if (value == (_gesture == null)) _gesture = value ? this.gesture : (HandGesture?)null; }
        }
        private bool ShouldSerializegesture() { return gestureSpecified; }
        private void Resetgesture() { gestureSpecified = false; }

        private int? _item_slot;
        /// <summary>
        /// An absent slot reads as 0, the same as slot 0; item_slotSpecified is what tells them
        /// apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"item_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_slot
        {
            get { return _item_slot ?? default(int); }
            set { _item_slot = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool item_slotSpecified
        {
            get { return _item_slot != null; }
            set { if (value == (_item_slot == null)) _item_slot = value ? this.item_slot : (int?)null; }
        }
        private bool ShouldSerializeitem_slot() { return item_slotSpecified; }
        private void Resetitem_slot() { item_slotSpecified = false; }

        private pItem _item = null;
        /// <summary>
        /// Null leaves field 3 off the wire; when set, the whole pItem is sent nested.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pItem item
        {
            get { return _item; }
            set { _item = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
