#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// An action succeeded: the pMessage type of the action.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pActionSucceededEvent")]
    public class pActionSucceededEvent : global::ProtoBuf.IExtensible
    {
        private int _action_type;
        /// <summary>
        /// Field 1 is required and names the action by its pMessage type number, as in the failed
        /// event.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"action_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int action_type
        {
            get { return _action_type; }
            set { _action_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
