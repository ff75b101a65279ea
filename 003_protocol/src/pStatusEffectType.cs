/*
 * Protobuf-net enum of status effect types, with wire values 1 to 33 in one unbroken run and each
 * ProtoEnum Value equal to its C# constant. Only the number is encoded, so a new effect must take
 * 34 or above. Reusing a number would make peers read old data as a different effect.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pStatusEffectType")]
  public enum pStatusEffectType
  {
    /// <summary>
    /// Numbering starts at 1, so default(pStatusEffectType) is 0, a value no member names. Code
    /// that stores an effect in a field should not treat 0 as HUNGER.
    /// </summary>
    [ProtoEnum(Name = @"HUNGER", Value = 1)]
    HUNGER = 1,
    [ProtoEnum(Name = @"REGENERATION", Value = 2)]
    REGENERATION = 2,
    [ProtoEnum(Name = @"DAMAGE_RESISTANCE", Value = 3)]
    DAMAGE_RESISTANCE = 3,
    [ProtoEnum(Name = @"FIRE_RESISTANCE", Value = 4)]
    FIRE_RESISTANCE = 4,
    [ProtoEnum(Name = @"POISON", Value = 5)]
    POISON = 5,
    [ProtoEnum(Name = @"ABSORPTION", Value = 6)]
    ABSORPTION = 6,
    [ProtoEnum(Name = @"NAUSEA", Value = 7)]
    NAUSEA = 7,
    [ProtoEnum(Name = @"MOVEMENT_SPEED", Value = 8)]
    MOVEMENT_SPEED = 8,
    [ProtoEnum(Name = @"STRENGTH", Value = 9)]
    STRENGTH = 9,
    [ProtoEnum(Name = @"INVISIBILITY", Value = 10)]
    INVISIBILITY = 10,
    [ProtoEnum(Name = @"WEAKNESS", Value = 11)]
    WEAKNESS = 11,
    [ProtoEnum(Name = @"SLOWNESS", Value = 12)]
    SLOWNESS = 12,
    [ProtoEnum(Name = @"INSTANT_HEALTH", Value = 13)]
    INSTANT_HEALTH = 13,
    [ProtoEnum(Name = @"INSTANT_DAMAGE", Value = 14)]
    INSTANT_DAMAGE = 14,
    [ProtoEnum(Name = @"JUMP_BOOST", Value = 15)]
    JUMP_BOOST = 15,
    [ProtoEnum(Name = @"WATER_BREATHING", Value = 16)]
    WATER_BREATHING = 16,
    [ProtoEnum(Name = @"NIGHT_VISION", Value = 17)]
    NIGHT_VISION = 17,
    [ProtoEnum(Name = @"HEARTBEAT", Value = 18)]
    HEARTBEAT = 18,
    /// <summary>
    /// Values 19 to 23 are named members, so the run continues without a break into WARM at 24.
    /// </summary>
    [ProtoEnum(Name = @"UNKNOWN_STATUS_EFFECT1", Value = 19)]
    UNKNOWN_STATUS_EFFECT1 = 19,
    [ProtoEnum(Name = @"UNKNOWN_STATUS_EFFECT2", Value = 20)]
    UNKNOWN_STATUS_EFFECT2 = 20,
    [ProtoEnum(Name = @"UNKNOWN_STATUS_EFFECT3", Value = 21)]
    UNKNOWN_STATUS_EFFECT3 = 21,
    [ProtoEnum(Name = @"UNKNOWN_STATUS_EFFECT4", Value = 22)]
    UNKNOWN_STATUS_EFFECT4 = 22,
    [ProtoEnum(Name = @"UNKNOWN_STATUS_EFFECT5", Value = 23)]
    UNKNOWN_STATUS_EFFECT5 = 23,
    /// <summary>
    /// Effects the game shows or counts as negative besides the ones above.
    /// </summary>
    [ProtoEnum(Name = @"WARM", Value = 24)]
    WARM = 24,
    /// <summary>
    /// SLOWING at 25 is a separate member from SLOWNESS at 12. The two have distinct numbers and
    /// never compare equal.
    /// </summary>
    [ProtoEnum(Name = @"SLOWING", Value = 25)]
    SLOWING = 25,
    [ProtoEnum(Name = @"SLOW_FALLING", Value = 26)]
    SLOW_FALLING = 26,
    [ProtoEnum(Name = @"ENCHANTED", Value = 27)]
    ENCHANTED = 27,
    [ProtoEnum(Name = @"HASTE", Value = 28)]
    HASTE = 28,
    [ProtoEnum(Name = @"BOSS", Value = 29)]
    BOSS = 29,
    [ProtoEnum(Name = @"WITHER", Value = 30)]
    WITHER = 30,
    [ProtoEnum(Name = @"MINING_SPEED_DEBUFF", Value = 31)]
    MINING_SPEED_DEBUFF = 31,
    [ProtoEnum(Name = @"PERMAFROST", Value = 32)]
    PERMAFROST = 32,
    /// <summary>
    /// HOLE at 33 is the highest value in the enum.
    /// </summary>
    [ProtoEnum(Name = @"HOLE", Value = 33)]
    HOLE = 33
  }
}
