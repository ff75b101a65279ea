#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Coins granted to the account.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pBonusGrantedEvent")]
    public class pBonusGrantedEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No pBonusType member has the value 0, so a new event reads type 0 until it is set. Being
        /// required, that 0 is still written.
        /// </summary>
        private pBonusType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pBonusType type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Sent as a plain varint, so a negative amount such as -1 takes ten bytes on the wire
        /// instead of one.
        /// </summary>
        private long _amount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
