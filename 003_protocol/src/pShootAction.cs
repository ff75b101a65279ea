#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Shoots with the bow in hand.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pShootAction")]
    public class pShootAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required field 1. The getter returns null on a new instance until a vector is assigned.
        /// </summary>
        private pVector _vector;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"vector", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pVector vector
        {
            get { return _vector; }
            set { _vector = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
