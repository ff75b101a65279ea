/*
 * Protobuf-net enum of user presence states, with wire values 0 to 6 equal to the C# constants.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pUserStatus")]
  public enum pUserStatus
  {
    /// <summary>
    /// STATUS_UNKNOWN is 0, so it is the default for any field of this type.
    /// </summary>
    [ProtoEnum(Name = @"STATUS_UNKNOWN", Value = 0)]
    STATUS_UNKNOWN = 0,
    [ProtoEnum(Name = @"ONLINE", Value = 1)]
    ONLINE = 1,
    [ProtoEnum(Name = @"OFFLINE", Value = 2)]
    OFFLINE = 2,
    [ProtoEnum(Name = @"AWAY", Value = 3)]
    AWAY = 3,
    [ProtoEnum(Name = @"NEW_USER_STATUS1", Value = 4)]
    NEW_USER_STATUS1 = 4,
    [ProtoEnum(Name = @"NEW_USER_STATUS2", Value = 5)]
    NEW_USER_STATUS2 = 5,
    [ProtoEnum(Name = @"NEW_USER_STATUS3", Value = 6)]
    NEW_USER_STATUS3 = 6
  }
}
