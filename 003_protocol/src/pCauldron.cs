/*
 * Defines the protobuf-net message for cauldron state: an optional nested pItem and an optional
 * flag. Each is left out of the output while unset.
 */
namespace protocol {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pCauldron")]
  public class pCauldron : global::ProtoBuf.IExtensible
  {
    public pCauldron() {}
    
    private pItem _potion = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"potion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pItem potion
    {
      get { return _potion; }
      set { _potion = value; }
    }

    /// <summary>
    /// The field has three states: null (absent), false and true. The getter folds null into false,
    /// so only explodingSpecified shows whether false was actually stored.
    /// </summary>
    private bool? _exploding;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"exploding", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool exploding
    {
      get { return _exploding ?? default(bool); }
      set { _exploding = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool explodingSpecified
    {
      get { return _exploding != null; }
      set 
      { 
        // Example: while _exploding is null, setting explodingSpecified = true stores false, and
        // false is then written to the wire. Setting it to false afterwards clears it back to
        // null.
        if(value == (_exploding == null))
          _exploding = value ? exploding : (bool?)null;
      }
    }
    private bool ShouldSerializeexploding() { return explodingSpecified; }
    private void Resetexploding() { explodingSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
