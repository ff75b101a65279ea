#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Crafts by a recipe.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pCraftItemAction")]
    public class pCraftItemAction : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The recipe id is the only field. Being required, id 0 is still written.
        /// </summary>
        private int _recipe_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"recipe_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int recipe_id
        {
            get { return _recipe_id; }
            set { _recipe_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
