/*
 * Lists the kinds of map entity that protocol messages carry, as a protobuf-net enum with the
 * contract name and every member name set explicitly. Each ProtoEnum Value equals its C# constant,
 * and the values run 1 through 45 with no gaps, so the number written on the wire is the number
 * the code compares against. Changing a number breaks messages exchanged with peers that still use
 * the old one. Renaming only the C# identifier does not change the encoded bytes, because the
 * binary form carries numbers, not names.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pMapEntityType")]
  public enum pMapEntityType
  {
    /// <summary>
    /// No member uses 0, so a field of this type left at default(pMapEntityType) holds 0, which
    /// matches none of the names here. A switch on the value needs a default branch to handle it.
    /// </summary>
    [ProtoEnum(Name = @"ITEM_ENTITY", Value = 1)]
    ITEM_ENTITY = 1,
    [ProtoEnum(Name = @"PIG", Value = 2)]
    PIG = 2,
    [ProtoEnum(Name = @"SHEEP", Value = 3)]
    SHEEP = 3,
    [ProtoEnum(Name = @"COW", Value = 4)]
    COW = 4,
    [ProtoEnum(Name = @"ZOMBIE", Value = 5)]
    ZOMBIE = 5,
    [ProtoEnum(Name = @"SPIDER", Value = 6)]
    SPIDER = 6,
    [ProtoEnum(Name = @"ARROW", Value = 7)]
    ARROW = 7,
    [ProtoEnum(Name = @"CREEPER", Value = 8)]
    CREEPER = 8,
    [ProtoEnum(Name = @"CHICKEN", Value = 9)]
    CHICKEN = 9,
    [ProtoEnum(Name = @"SNOWBALL", Value = 10)]
    SNOWBALL = 10,
    [ProtoEnum(Name = @"RABBIT", Value = 11)]
    RABBIT = 11,
    [ProtoEnum(Name = @"SLIME", Value = 12)]
    SLIME = 12,
    [ProtoEnum(Name = @"PRIMED_TNT", Value = 13)]
    PRIMED_TNT = 13,
    [ProtoEnum(Name = @"SKELETON", Value = 14)]
    SKELETON = 14,
    [ProtoEnum(Name = @"SPLASH_POTION", Value = 15)]
    SPLASH_POTION = 15,
    [ProtoEnum(Name = @"EGG", Value = 16)]
    EGG = 16,
    [ProtoEnum(Name = @"LIGHTNING", Value = 17)]
    LIGHTNING = 17,
    [ProtoEnum(Name = @"FALLING_BLOCK", Value = 18)]
    FALLING_BLOCK = 18,
    [ProtoEnum(Name = @"WITCH", Value = 19)]
    WITCH = 19,
    [ProtoEnum(Name = @"OCELOT", Value = 20)]
    OCELOT = 20,
    [ProtoEnum(Name = @"WOLF", Value = 21)]
    WOLF = 21,
    [ProtoEnum(Name = @"SILVERFISH", Value = 22)]
    SILVERFISH = 22,
    [ProtoEnum(Name = @"IRON_GOLEM", Value = 23)]
    IRON_GOLEM = 23,
    [ProtoEnum(Name = @"ENDERMAN", Value = 24)]
    ENDERMAN = 24,
    [ProtoEnum(Name = @"FISHING_HOOK", Value = 25)]
    FISHING_HOOK = 25,
    [ProtoEnum(Name = @"ZOMBIE_PIGMAN", Value = 26)]
    ZOMBIE_PIGMAN = 26,
    [ProtoEnum(Name = @"TRADER", Value = 27)]
    TRADER = 27,
    [ProtoEnum(Name = @"GHAST", Value = 28)]
    GHAST = 28,
    [ProtoEnum(Name = @"GHAST_FIREBALL", Value = 29)]
    GHAST_FIREBALL = 29,
    [ProtoEnum(Name = @"CAMEL", Value = 30)]
    CAMEL = 30,
    [ProtoEnum(Name = @"GOAT", Value = 31)]
    GOAT = 31,
    [ProtoEnum(Name = @"OSTRICH", Value = 32)]
    OSTRICH = 32,
    [ProtoEnum(Name = @"SCORPION", Value = 33)]
    SCORPION = 33,
    [ProtoEnum(Name = @"MAGMA_CUBE", Value = 34)]
    MAGMA_CUBE = 34,
    [ProtoEnum(Name = @"BLAZE", Value = 35)]
    BLAZE = 35,
    [ProtoEnum(Name = @"EVOKER", Value = 36)]
    EVOKER = 36,
    [ProtoEnum(Name = @"EVOKER_FANGS", Value = 37)]
    EVOKER_FANGS = 37,
    [ProtoEnum(Name = @"VEX", Value = 38)]
    VEX = 38,
    [ProtoEnum(Name = @"TEACHER", Value = 39)]
    TEACHER = 39,
    [ProtoEnum(Name = @"FIREBALL", Value = 40)]
    FIREBALL = 40,
    /// <summary>
    /// Values 41 to 45 are named members, so those numbers read back as defined constants, and
    /// Enum.IsDefined returns true for them.
    /// </summary>
    [ProtoEnum(Name = @"UNKNOWN_MAP_ENTITY1", Value = 41)]
    UNKNOWN_MAP_ENTITY1 = 41,
    [ProtoEnum(Name = @"UNKNOWN_MAP_ENTITY2", Value = 42)]
    UNKNOWN_MAP_ENTITY2 = 42,
    [ProtoEnum(Name = @"UNKNOWN_MAP_ENTITY3", Value = 43)]
    UNKNOWN_MAP_ENTITY3 = 43,
    [ProtoEnum(Name = @"UNKNOWN_MAP_ENTITY4", Value = 44)]
    UNKNOWN_MAP_ENTITY4 = 44,
    [ProtoEnum(Name = @"UNKNOWN_MAP_ENTITY5", Value = 45)]
    UNKNOWN_MAP_ENTITY5 = 45
  }
}
