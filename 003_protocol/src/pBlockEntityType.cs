using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// Kind of block entity (a block with its own state, such as a furnace's timers or a chest's
  /// inventory).
  /// </summary>
  [ProtoContract(Name = @"pBlockEntityType")]
  public enum pBlockEntityType
  {
    [ProtoEnum(Name = @"FURNACE", Value = 1)]
    FURNACE = 1,
    [ProtoEnum(Name = @"CHEST", Value = 2)]
    CHEST = 2,
    [ProtoEnum(Name = @"CAULDRON", Value = 3)]
    CAULDRON = 3,
    [ProtoEnum(Name = @"SIGN", Value = 4)]
    SIGN = 4,
    [ProtoEnum(Name = @"DISPENSER", Value = 5)]
    DISPENSER = 5,
    [ProtoEnum(Name = @"DROPPER", Value = 6)]
    DROPPER = 6,
    [ProtoEnum(Name = @"BREWING_STAND", Value = 7)]
    BREWING_STAND = 7,
    [ProtoEnum(Name = @"BLAST_FURNACE", Value = 8)]
    BLAST_FURNACE = 8,
    [ProtoEnum(Name = @"SMOKER", Value = 9)]
    SMOKER = 9
  }
}
