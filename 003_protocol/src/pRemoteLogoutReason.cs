/*
 * Protobuf-net enum of reasons for a remote logout, with wire values 1 to 5 equal to the C#
 * constants.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pRemoteLogoutReason")]
  public enum pRemoteLogoutReason
  {
    /// <summary>
    /// No reason uses 0, so default(pRemoteLogoutReason) matches no member.
    /// </summary>
    [ProtoEnum(Name = @"LOGIN_FROM_ANOTHER_CLIENT", Value = 1)]
    LOGIN_FROM_ANOTHER_CLIENT = 1,
    [ProtoEnum(Name = @"USER_BANNED", Value = 2)]
    USER_BANNED = 2,
    [ProtoEnum(Name = @"USER_REMOVED", Value = 3)]
    USER_REMOVED = 3,
    [ProtoEnum(Name = @"UNKNOWN_REMOTE_LOGOUT_REASON1", Value = 4)]
    UNKNOWN_REMOTE_LOGOUT_REASON1 = 4,
    [ProtoEnum(Name = @"UNKNOWN_REMOTE_LOGOUT_REASON2", Value = 5)]
    UNKNOWN_REMOTE_LOGOUT_REASON2 = 5
  }
}
