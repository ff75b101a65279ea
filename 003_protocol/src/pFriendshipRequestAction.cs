#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// Asks a user for friendship.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pFriendshipRequestAction")]
    public class pFriendshipRequestAction : global::ProtoBuf.IExtensible
    {
        private long _target_user_id;
        /// <summary>
        /// Required target id, written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"target_user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long target_user_id
        {
            get { return _target_user_id; }
            set { _target_user_id = value; }
        }

        private int? _permissions;
        /// <summary>
        /// Optional under field 2 here, not 3 as in the reply messages. Unset, nothing is written
        /// and the getter returns 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"permissions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int permissions
        {
            get { return _permissions ?? default(int); }
            set { _permissions = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool permissionsSpecified
        {
            get { return _permissions != null; }
            // Does nothing if the flag already matches, so an existing value survives setting true
            // again.
            set { if (value == (_permissions == null)) _permissions = value ? this.permissions : (int?)null; }
        }
        private bool ShouldSerializepermissions() { return permissionsSpecified; }
        private void Resetpermissions() { permissionsSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
