using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// State of a friendship: asked and not yet answered, or approved.
  /// </summary>
  [ProtoContract(Name = @"pFriendStatus")]
  public enum pFriendStatus
  {
    [ProtoEnum(Name = @"PENDING", Value = 1)]
    PENDING = 1,
    [ProtoEnum(Name = @"APPROVED", Value = 2)]
    APPROVED = 2
  }
}
