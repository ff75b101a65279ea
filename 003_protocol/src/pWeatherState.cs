using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// There is no zero member, so an unset weather field names no state. Value 4 is a reserved
  /// placeholder.
  /// </summary>
  [ProtoContract(Name = @"pWeatherState")]
  public enum pWeatherState
  {
    [ProtoEnum(Name = @"CLEAR", Value = 1)]
    CLEAR = 1,
    [ProtoEnum(Name = @"PRECIPITATION", Value = 2)]
    PRECIPITATION = 2,
    [ProtoEnum(Name = @"THUNDER", Value = 3)]
    THUNDER = 3,
    [ProtoEnum(Name = @"UNKNOWN_WEATHER_STATE", Value = 4)]
    UNKNOWN_WEATHER_STATE = 4,
    /// <summary>
    /// No weather set yet; the client then takes it as clear.
    /// </summary>
    [ProtoEnum(Name = @"NONE", Value = 0)]
    NONE = 0
  }
}
