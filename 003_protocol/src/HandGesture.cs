using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// What a player does with the item in hand: a click, a hold, aiming a bow, eating.
  /// </summary>
  [ProtoContract(Name = @"HandGesture")]
  public enum HandGesture
  {
    [ProtoEnum(Name = @"CLICK", Value = 1)]
    CLICK = 1,
    [ProtoEnum(Name = @"HOLD_START", Value = 2)]
    HOLD_START = 2,
    [ProtoEnum(Name = @"HOLD_FINISH", Value = 3)]
    HOLD_FINISH = 3,
    [ProtoEnum(Name = @"AIMING_START", Value = 4)]
    AIMING_START = 4,
    [ProtoEnum(Name = @"AIMING_STOP", Value = 5)]
    AIMING_STOP = 5,
    [ProtoEnum(Name = @"EATING", Value = 6)]
    EATING = 6
  }
}
