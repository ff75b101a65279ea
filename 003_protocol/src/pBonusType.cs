using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// Reason a bonus was granted.
  /// </summary>
  [ProtoContract(Name = @"pBonusType")]
  public enum pBonusType
  {
    /// <summary>
    /// Value is the number on the wire. Renumbering a member changes its meaning in every message
    /// already agreed with the other side.
    /// </summary>
    [ProtoEnum(Name = @"BT_REGULAR", Value = 1)]
    BT_REGULAR = 1,
    [ProtoEnum(Name = @"BT_FRIEND", Value = 2)]
    BT_FRIEND = 2,
    [ProtoEnum(Name = @"BT_NEW_FACEBOOK", Value = 3)]
    BT_NEW_FACEBOOK = 3,
    [ProtoEnum(Name = @"BT_SMR", Value = 4)]
    BT_SMR = 4,
    [ProtoEnum(Name = @"BT_NEW_USER", Value = 5)]
    BT_NEW_USER = 5,
    [ProtoEnum(Name = @"BT_REGULAR_GOLD", Value = 6)]
    BT_REGULAR_GOLD = 6,
    [ProtoEnum(Name = @"BT_SMR_GOLD", Value = 7)]
    BT_SMR_GOLD = 7,
    [ProtoEnum(Name = @"BT_CLIENT_UPDATE", Value = 8)]
    BT_CLIENT_UPDATE = 8
  }
}
