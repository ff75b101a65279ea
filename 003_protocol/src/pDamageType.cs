using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// What caused a damage; each value has its own damage source on the client.
  /// </summary>
  [ProtoContract(Name = @"pDamageType")]
  public enum pDamageType
  {
    /// <summary>
    /// NONE is the zero value, so a pDamageType that was never set reads as NONE.
    /// </summary>
    [ProtoEnum(Name = @"NONE", Value = 0)]
    NONE = 0,
    /// <summary>
    /// Each Value is the number on the wire. Reordering or renumbering members changes how stored
    /// or in-flight values are read.
    /// </summary>
    [ProtoEnum(Name = @"HIT", Value = 1)]
    HIT = 1,
    [ProtoEnum(Name = @"SHOT", Value = 2)]
    SHOT = 2,
    [ProtoEnum(Name = @"FALL", Value = 3)]
    FALL = 3,
    [ProtoEnum(Name = @"FIRE", Value = 4)]
    FIRE = 4,
    [ProtoEnum(Name = @"LAVA", Value = 5)]
    LAVA = 5,
    [ProtoEnum(Name = @"DROWN", Value = 6)]
    DROWN = 6,
    [ProtoEnum(Name = @"IN_WALL", Value = 7)]
    IN_WALL = 7,
    [ProtoEnum(Name = @"CACTUS", Value = 8)]
    CACTUS = 8,
    [ProtoEnum(Name = @"STARVE", Value = 9)]
    STARVE = 9,
    [ProtoEnum(Name = @"POISONED", Value = 10)]
    POISONED = 10,
    [ProtoEnum(Name = @"POTION", Value = 11)]
    POTION = 11,
    [ProtoEnum(Name = @"EXPLOSION", Value = 12)]
    EXPLOSION = 12,
    [ProtoEnum(Name = @"ALTERNATIVE_EXPLOSION", Value = 13)]
    ALTERNATIVE_EXPLOSION = 13,
    [ProtoEnum(Name = @"BLOCK", Value = 14)]
    BLOCK = 14,
    [ProtoEnum(Name = @"SUICIDE", Value = 15)]
    SUICIDE = 15,
    [ProtoEnum(Name = @"CUSTOM", Value = 16)]
    CUSTOM = 16
  }
}
