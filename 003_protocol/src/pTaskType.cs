/*
 * Protobuf-net enum of task types, with wire values 0 to 18 equal to the C# constants.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pTaskType")]
  public enum pTaskType
  {
    /// <summary>
    /// Numbering starts at 1 for these members, because the 0 slot belongs to TT_GENERAL, which is
    /// declared further down.
    /// </summary>
    [ProtoEnum(Name = @"CRAFT", Value = 1)]
    CRAFT = 1,
    [ProtoEnum(Name = @"KILL", Value = 2)]
    KILL = 2,
    [ProtoEnum(Name = @"WALK", Value = 3)]
    WALK = 3,
    [ProtoEnum(Name = @"DIG", Value = 4)]
    DIG = 4,
    [ProtoEnum(Name = @"CONSUME", Value = 5)]
    CONSUME = 5,
    [ProtoEnum(Name = @"EQUIP", Value = 6)]
    EQUIP = 6,
    [ProtoEnum(Name = @"PURCHASE", Value = 7)]
    PURCHASE = 7,
    /// <summary>
    /// Values 8 to 11 are named members, so the group after them continues at 12.
    /// </summary>
    [ProtoEnum(Name = @"UNKNOWN_TASK_TYPE1", Value = 8)]
    UNKNOWN_TASK_TYPE1 = 8,
    [ProtoEnum(Name = @"UNKNOWN_TASK_TYPE2", Value = 9)]
    UNKNOWN_TASK_TYPE2 = 9,
    [ProtoEnum(Name = @"UNKNOWN_TASK_TYPE3", Value = 10)]
    UNKNOWN_TASK_TYPE3 = 10,
    [ProtoEnum(Name = @"UNKNOWN_TASK_TYPE4", Value = 11)]
    UNKNOWN_TASK_TYPE4 = 11,
    /// <summary>
    /// TT_GENERAL is what an unset type reads as; the others are the task kinds the achievements window groups by.
    /// </summary>
    [ProtoEnum(Name = @"TT_GENERAL", Value = 0)]
    TT_GENERAL = 0,
    /// <summary>
    /// FARMER through MINE_DEPTH take 12 to 18 in declaration order. Only numbers are sent, so
    /// placing TT_GENERAL between 11 and 12 in the source has no effect on encoding.
    /// </summary>
    [ProtoEnum(Name = @"FARMER", Value = 12)]
    FARMER = 12,
    [ProtoEnum(Name = @"BLOCK_PLACED", Value = 13)]
    BLOCK_PLACED = 13,
    [ProtoEnum(Name = @"FEATURE", Value = 14)]
    FEATURE = 14,
    [ProtoEnum(Name = @"SURVIVE", Value = 15)]
    SURVIVE = 15,
    [ProtoEnum(Name = @"SCRATCH", Value = 16)]
    SCRATCH = 16,
    [ProtoEnum(Name = @"MINE_REGION", Value = 17)]
    MINE_REGION = 17,
    [ProtoEnum(Name = @"MINE_DEPTH", Value = 18)]
    MINE_DEPTH = 18
  }
}
