/*
 * Defines the protobuf-net message for brewing stand state, embedded in pBlockEntity: an optional
 * pTimer and an optional fuel level. Unknown fields are kept in extensionObject.
 */
namespace protocol {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pBrewingStand")]
  public class pBrewingStand : global::ProtoBuf.IExtensible
  {
    public pBrewingStand() {}
    
    private pTimer _brewing_timer = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"brewing_timer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pTimer brewing_timer
    {
      get { return _brewing_timer; }
      set { _brewing_timer = value; }
    }

    /// <summary>
    /// FixedSize writes the float as four raw bytes. An unset value reads back as 0f, so check
    /// fuel_levelSpecified to tell an empty level from no value.
    /// </summary>
    private float? _fuel_level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fuel_level", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float fuel_level
    {
      get { return _fuel_level ?? default(float); }
      set { _fuel_level = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool fuel_levelSpecified
    {
      get { return _fuel_level != null; }
      set 
      { 
        // Setting true on an unset field stores 0f, and setting false on a set field clears it.
        // Other calls do nothing.
        if(value == (_fuel_level == null))
          _fuel_level = value ? fuel_level : (float?)null;
      }
    }
    private bool ShouldSerializefuel_level() { return fuel_levelSpecified; }
    private void Resetfuel_level() { fuel_levelSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
