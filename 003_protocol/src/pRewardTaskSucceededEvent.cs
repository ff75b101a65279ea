#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// The reward of a payable task was granted.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRewardTaskSucceededEvent")]
    public class pRewardTaskSucceededEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so a reward of 0 is still sent. As a varint, 100 fits in one byte, 1000 needs
        /// two, and any negative value takes ten.
        /// </summary>
        private long _reward_coins;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"reward_coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long reward_coins
        {
            get { return _reward_coins; }
            set { _reward_coins = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
