#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Moves items between the player's inventory and the private chest.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMovePrivateChestItemAction")]
    public class pMovePrivateChestItemAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field numbers here start at 1 and differ from pMoveInventoryItemAction, where
        /// source_slot is 3. The two messages are not interchangeable on the wire.
        /// </summary>
        private int _source_slot;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"source_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int source_slot
        {
            get { return _source_slot; }
            set { _source_slot = value; }
        }

        /// <summary>
        /// The slot is absent unless set. The getter then returns 0, so use target_slotSpecified to
        /// tell an absent slot from slot 0.
        /// </summary>
        private int? _target_slot;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"target_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int target_slot
        {
            get { return _target_slot ?? default(int); }
            set { _target_slot = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool target_slotSpecified
        {
            get { return _target_slot != null; }
            // This changes only when the presence switches. Setting true on an absent slot stores
            // 0, and setting false drops the value.
            set { if (value == (_target_slot == null)) _target_slot = value ? this.target_slot : (int?)null; }
        }
        private bool ShouldSerializetarget_slot() { return target_slotSpecified; }
        private void Resettarget_slot() { target_slotSpecified = false; }

        /// <summary>
        /// It is required, so it is written even when 0.
        /// </summary>
        private int _count;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private int? _item_type;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"item_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_type
        {
            get { return _item_type ?? default(int); }
            set { _item_type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool item_typeSpecified
        {
            get { return _item_type != null; }
            set { if (value == (_item_type == null)) _item_type = value ? this.item_type : (int?)null; }
        }
        private bool ShouldSerializeitem_type() { return item_typeSpecified; }
        private void Resetitem_type() { item_typeSpecified = false; }

        /// <summary>
        /// An absent flag reads as false, the same as an explicit false. Check
        /// to_player_inventorySpecified to tell them apart.
        /// </summary>
        private bool? _to_player_inventory;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"to_player_inventory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool to_player_inventory
        {
            get { return _to_player_inventory ?? default(bool); }
            set { _to_player_inventory = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool to_player_inventorySpecified
        {
            get { return _to_player_inventory != null; }
            set { if (value == (_to_player_inventory == null)) _to_player_inventory = value ? this.to_player_inventory : (bool?)null; }
        }
        private bool ShouldSerializeto_player_inventory() { return to_player_inventorySpecified; }
        private void Resetto_player_inventory() { to_player_inventorySpecified = false; }

        /// <summary>
        /// Keeps fields this class does not declare so they survive a read and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
