/*
 * Carries a map template as a protobuf-net message with a required integer id under tag 1 and a
 * required name under tag 2, plus an extension object that keeps fields the serializer could not
 * map.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;
namespace protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pMapTemplate")]
    public class pMapTemplate : global::ProtoBuf.IExtensible
    {
        private int _id;
        private string _name;
        /// <summary>
        /// ZigZag maps signed ints to small varints, so an id of -1 is written as 1 and an id of 5
        /// as 10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}
