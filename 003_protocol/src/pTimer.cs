/*
 * Defines the protobuf-net message for a timer: a required is_active flag and optional start_time
 * and end_time longs, embedded by pFurnace and pBrewingStand. Each optional time pairs a nullable
 * backing field with a ...Specified flag. protobuf-net calls the private ShouldSerialize methods
 * to leave unset times off the wire.
 */
namespace protocol {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pTimer")]
  public class pTimer : global::ProtoBuf.IExtensible
  {
    public pTimer() {}
    
    /// <summary>
    /// Required, so false is still written on every serialize instead of being omitted.
    /// </summary>
    private bool _is_active;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_active", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_active
    {
      get { return _is_active; }
      set { _is_active = value; }
    }

    /// <summary>
    /// An unset value reads back as 0, so check start_timeSpecified before treating 0 as a real
    /// time. TwosComplement writes negative values as ten-byte varints.
    /// </summary>
    private long? _start_time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long start_time
    {
      get { return _start_time ?? default(long); }
      set { _start_time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool start_timeSpecified
    {
      get { return _start_time != null; }
      set 
      { 
        if(value == (_start_time == null))
          _start_time = value ? start_time : (long?)null;
      }
    }
    private bool ShouldSerializestart_time() { return start_timeSpecified; }
    private void Resetstart_time() { start_timeSpecified = false; }

    private long? _end_time;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long end_time
    {
      get { return _end_time ?? default(long); }
      set { _end_time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool end_timeSpecified
    {
      get { return _end_time != null; }
      set 
      { 
        // Turning end_timeSpecified on for an unset field stores 0, and turning it off clears the
        // field. Repeating the current state does nothing.
        if(value == (_end_time == null))
          _end_time = value ? end_time : (long?)null;
      }
    }
    private bool ShouldSerializeend_time() { return end_timeSpecified; }
    private void Resetend_time() { end_timeSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
