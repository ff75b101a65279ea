/*
 * Protobuf-net enum of mob animation codes, with each ProtoEnum Value equal to its C# constant.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pMobAnimation")]
  public enum pMobAnimation
  {
    /// <summary>
    /// Values start at 1, so default(pMobAnimation) is 0, which names no member rather than
    /// NO_ANIMATION.
    /// </summary>
    [ProtoEnum(Name = @"NO_ANIMATION", Value = 1)]
    NO_ANIMATION = 1,
    [ProtoEnum(Name = @"RUNNING", Value = 2)]
    RUNNING = 2,
    [ProtoEnum(Name = @"IDLE1", Value = 3)]
    IDLE1 = 3,
    [ProtoEnum(Name = @"IDLE2", Value = 4)]
    IDLE2 = 4,
    [ProtoEnum(Name = @"EATING", Value = 5)]
    EATING = 5,
    [ProtoEnum(Name = @"JUMP", Value = 6)]
    JUMP = 6,
    [ProtoEnum(Name = @"AIMING", Value = 7)]
    AIMING = 7,
    [ProtoEnum(Name = @"SWELLING", Value = 8)]
    SWELLING = 8,
    [ProtoEnum(Name = @"SITTING", Value = 10)]
    SITTING = 10,
    [ProtoEnum(Name = @"SPELLING", Value = 11)]
    SPELLING = 11,
    [ProtoEnum(Name = @"UNKNOWN_MOB_ANIMATION1", Value = 12)]
    UNKNOWN_MOB_ANIMATION1 = 12,
    [ProtoEnum(Name = @"UNKNOWN_MOB_ANIMATION2", Value = 13)]
    UNKNOWN_MOB_ANIMATION2 = 13,
    [ProtoEnum(Name = @"UNKNOWN_MOB_ANIMATION3", Value = 14)]
    UNKNOWN_MOB_ANIMATION3 = 14,
    /// <summary>
    /// ATTACK is declared last but holds 9, which fills the gap between SWELLING and SITTING. Only
    /// the number is serialized, so moving this line changes nothing on the wire, while renumbering
    /// it would.
    /// </summary>
    [ProtoEnum(Name = @"ATTACK", Value = 9)]
    ATTACK = 9
  }
}
