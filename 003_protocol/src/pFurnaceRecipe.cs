/*
 * Holds one furnace recipe as a protobuf-net message: a required input item under tag 1, a
 * required output item under tag 2, and an obsolete optional flag under tag 3. The flag keeps a
 * nullable backing field, and its Specified property, ShouldSerialize and Reset methods all read
 * or clear that one field. That is how the serializer decides whether tag 3 is written. Fields the
 * serializer cannot map when reading are kept in the extension object.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pFurnaceRecipe")]
    public class pFurnaceRecipe : global::ProtoBuf.IExtensible
    {
        private pItem _ingredient;
        private pItem _result;
        
        /// <summary>
        /// Null means the flag was never set; the getter then reports false while the Specified
        /// property stays false.
        /// </summary>
        private bool? _ingredient_requires_metadata;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ingredient", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pItem ingredient
        {
            get { return _ingredient; }
            set { _ingredient = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pItem result
        {
            get { return _result; }
            set { _result = value; }
        }
        [global::System.ObsoleteAttribute]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ingredient_requires_metadata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ingredient_requires_metadata
        {
            get { return _ingredient_requires_metadata ?? default(bool); }
            set { _ingredient_requires_metadata = value; }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute]
        [global::System.ComponentModel.Browsable(false)]
        public bool ingredient_requires_metadataSpecified
        {
            get { return _ingredient_requires_metadata != null; }
            // Acts only when the requested state differs from the current one. True on an unset
            // flag stores false explicitly, and false on a set flag clears it back to null.
            set { if (value == (_ingredient_requires_metadata == null)) _ingredient_requires_metadata = value ? this.ingredient_requires_metadata : (bool?)null; }
        }
        private bool ShouldSerializeingredient_requires_metadata() { return ingredient_requires_metadataSpecified; }
        private void Resetingredient_requires_metadata() { ingredient_requires_metadataSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
