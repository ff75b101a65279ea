/*
 * Declares a protobuf contract with no fields, so an instance carries only its type; any unknown
 * fields met while reading are held by the lazily created extension object.
 */
namespace protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pChooseInventoryItemEvent")]
    public class pChooseInventoryItemEvent : global::ProtoBuf.IExtensible {
        public pChooseInventoryItemEvent() 
        {
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
