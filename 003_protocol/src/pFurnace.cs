/*
 * Defines the protobuf-net message for furnace state as two independent optional pTimer values,
 * each left out while null. Unknown fields are kept in extensionObject so they survive a round
 * trip.
 */
namespace protocol {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pFurnace")]
  public class pFurnace : global::ProtoBuf.IExtensible
  {
    public pFurnace() {}
    
    private pTimer _fuel_burning_timer = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fuel_burning_timer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pTimer fuel_burning_timer
    {
      get { return _fuel_burning_timer; }
      set { _fuel_burning_timer = value; }
    }

    /// <summary>
    /// Independent of fuel_burning_timer. Assigning one pTimer object to both makes them share
    /// state in memory, but it would be written twice and read back as two separate objects.
    /// </summary>
    private pTimer _item_burning_timer = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_burning_timer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pTimer item_burning_timer
    {
      get { return _item_burning_timer; }
      set { _item_burning_timer = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
