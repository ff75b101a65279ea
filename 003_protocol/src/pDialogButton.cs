/*
 * Defines a protobuf-net message holding a required integer id under tag 1 and a required string
 * label under tag 2, plus storage for any fields on the wire that it does not declare.
 */
using ProtoBuf;

namespace protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pDialogButton")]
	public class pDialogButton : global::ProtoBuf.IExtensible
	{
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private string _label;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"label", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string label
		{
			get { return _label; }
			set { _label = value; }
		}
		/// <summary>
		/// Created lazily by protobuf-net through the call below, and left null until then. It
		/// keeps fields read from the wire whose tags match no declared member, so that they are
		/// written back out on reserialization.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
