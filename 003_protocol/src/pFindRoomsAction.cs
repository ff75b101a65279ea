#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Looks for rooms by name.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFindRoomsAction")]
    public class pFindRoomsAction : global::ProtoBuf.IExtensible
    {
        private pRoom _filter;
        /// <summary>
        /// The filter reuses the pRoom shape and is required, so a pRoom is always sent, nested
        /// under field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"filter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pRoom filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
