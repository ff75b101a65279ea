/*
 * Carries one required nested task as a protobuf message. The task reference is null on a new
 * instance until assigned, and fields the contract does not know are kept through the extension
 * object on read.
 */
namespace protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pTaskUpdatedEvent")]
    public class pTaskUpdatedEvent : global::ProtoBuf.IExtensible {
        private pTask _task;

        public pTaskUpdatedEvent() 
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"task", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pTask task
        {
            get { return _task; }
            set { _task = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
