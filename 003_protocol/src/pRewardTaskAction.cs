#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Claims the reward of a payable task.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pRewardTaskAction")]
    public class pRewardTaskAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so it is written even at the enum's zero value. Field number 1 is its identity
        /// on the wire.
        /// </summary>
        private pPayableTaskType _task_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"task_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pPayableTaskType task_type
        {
            get { return _task_type; }
            set { _task_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
