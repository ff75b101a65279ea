#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Leaves the map.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pLeaveMapAction")]
    public class pLeaveMapAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No fields: sending the message is the whole request. Unknown fields are kept here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
