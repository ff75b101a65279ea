using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// Game mode of a room. The numbers are the ones WrldSerializer writes for a room's game_mode.
  /// </summary>
  [ProtoContract(Name = @"pGameMode")]
  public enum pGameMode
  {
    [ProtoEnum(Name = @"SURVIVAL", Value = 0)]
    SURVIVAL = 0,
    [ProtoEnum(Name = @"MANIC_MINER", Value = 1)]
    MANIC_MINER = 1,
    [ProtoEnum(Name = @"MINICK_MINER", Value = 2)]
    MINICK_MINER = 2,
    [ProtoEnum(Name = @"PARKOUR", Value = 3)]
    PARKOUR = 3,
    [ProtoEnum(Name = @"CREATIVE", Value = 4)]
    CREATIVE = 4,
    [ProtoEnum(Name = @"ECO", Value = 5)]
    ECO = 5,
    [ProtoEnum(Name = @"BASE", Value = 6)]
    BASE = 6,
    [ProtoEnum(Name = @"HOLOGRAPH", Value = 7)]
    HOLOGRAPH = 7
  }
}
