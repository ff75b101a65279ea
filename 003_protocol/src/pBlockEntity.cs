/*
 * Defines the protobuf-net message for a block entity: a required type and block_index, an
 * optional chunk_position and inventory, three optional numeric values, and optional nested
 * furnace, brewing stand, cauldron and sign messages. Each value sits in a private backing field
 * behind a property that the serializer reads and writes. Each nullable field pairs with a
 * ...Specified flag and private ShouldSerialize/Reset methods, so an unset value stays off the
 * wire.
 */
namespace protocol {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pBlockEntity")]
  public class pBlockEntity : global::ProtoBuf.IExtensible
  {
    public pBlockEntity() {}
    
    /// <summary>
    /// Required and backed by a plain enum, so it is written on every serialize, even when it holds
    /// the enum's zero value. The ProtoMember number, not the name, identifies the field on the
    /// wire, so it must not change.
    /// </summary>
    private pBlockEntityType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public pBlockEntityType type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Message-typed fields start as null and are left out of the output while null.
    /// </summary>
    private pChunkPosition _chunk_position = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chunk_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pChunkPosition chunk_position
    {
      get { return _chunk_position; }
      set { _chunk_position = value; }
    }

    /// <summary>
    /// Required like type, so 0 is still written. TwosComplement writes a plain varint, so a
    /// negative index takes ten bytes.
    /// </summary>
    private int _block_index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"block_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int block_index
    {
      get { return _block_index; }
      set { _block_index = value; }
    }

    private pInventory _inventory = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"inventory", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pInventory inventory
    {
      get { return _inventory; }
      set { _inventory = value; }
    }

    /// <summary>
    /// A null backing value means absent. The getter hides this by returning 0, so callers must
    /// check modified_atSpecified to tell an unset time from a stored 0.
    /// </summary>
    private long? _modified_at;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"modified_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long modified_at
    {
      get { return _modified_at ?? default(long); }
      set { _modified_at = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool modified_atSpecified
    {
      get { return _modified_at != null; }
      set 
      { 
        // Acts only when the requested state differs from the current one. Example: while
        // _modified_at is null, setting modified_atSpecified = true stores modified_at, which is
        // 0, so a 0 is then serialized. Setting it to false while a value is held clears it to
        // null. Any other call changes nothing.
        if(value == (_modified_at == null))
          _modified_at = value ? modified_at : (long?)null;
      }
    }
    /// <summary>
    /// protobuf-net and System.ComponentModel find ShouldSerialize and Reset methods by name, so
    /// renaming one of them or its property changes what is written.
    /// </summary>
    private bool ShouldSerializemodified_at() { return modified_atSpecified; }
    private void Resetmodified_at() { modified_atSpecified = false; }

    private long? _rollback_at;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"rollback_at", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long rollback_at
    {
      get { return _rollback_at ?? default(long); }
      set { _rollback_at = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rollback_atSpecified
    {
      get { return _rollback_at != null; }
      set 
      { 
        if(value == (_rollback_at == null))
          _rollback_at = value ? rollback_at : (long?)null;
      }
    }
    private bool ShouldSerializerollback_at() { return rollback_atSpecified; }
    private void Resetrollback_at() { rollback_atSpecified = false; }

    private int? _rollback_tdl;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rollback_tdl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rollback_tdl
    {
      get { return _rollback_tdl ?? default(int); }
      set { _rollback_tdl = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rollback_tdlSpecified
    {
      get { return _rollback_tdl != null; }
      set 
      { 
        if(value == (_rollback_tdl == null))
          _rollback_tdl = value ? rollback_tdl : (int?)null;
      }
    }
    private bool ShouldSerializerollback_tdl() { return rollback_tdlSpecified; }
    private void Resetrollback_tdl() { rollback_tdlSpecified = false; }

    /// <summary>
    /// The payload fields use tags 10, 12, 13 and 14. Any number of them may be set together,
    /// because nothing here ties them to type.
    /// </summary>
    private pFurnace _furnace = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"furnace", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pFurnace furnace
    {
      get { return _furnace; }
      set { _furnace = value; }
    }

    private pBrewingStand _brewing_stand = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"brewing_stand", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pBrewingStand brewing_stand
    {
      get { return _brewing_stand; }
      set { _brewing_stand = value; }
    }

    private pCauldron _cauldron = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"cauldron", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pCauldron cauldron
    {
      get { return _cauldron; }
      set { _cauldron = value; }
    }

    private pSign _sign = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pSign sign
    {
      get { return _sign; }
      set { _sign = value; }
    }
    /// <summary>
    /// Keeps fields read from the stream whose numbers this contract does not declare, so they are
    /// written back out when the object is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
