/*
 * Protobuf-net enum of map privilege levels, with wire values 0 to 6 that match the C# constants.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pMapPrivilege")]
  public enum pMapPrivilege
  {
    /// <summary>
    /// OWNER has value 0, so it is what default(pMapPrivilege) and any field of this type that is
    /// never assigned read as.
    /// </summary>
    [ProtoEnum(Name = @"OWNER", Value = 0)]
    OWNER = 0,
    [ProtoEnum(Name = @"FRIENDS", Value = 1)]
    FRIENDS = 1,
    [ProtoEnum(Name = @"ALL", Value = 2)]
    ALL = 2,
    [ProtoEnum(Name = @"UNKNOWN_MAP_PRIVILEGE1", Value = 3)]
    UNKNOWN_MAP_PRIVILEGE1 = 3,
    [ProtoEnum(Name = @"UNKNOWN_MAP_PRIVILEGE2", Value = 4)]
    UNKNOWN_MAP_PRIVILEGE2 = 4,
    [ProtoEnum(Name = @"UNKNOWN_MAP_PRIVILEGE3", Value = 5)]
    UNKNOWN_MAP_PRIVILEGE3 = 5,
    [ProtoEnum(Name = @"UNKNOWN_MAP_PRIVILEGE4", Value = 6)]
    UNKNOWN_MAP_PRIVILEGE4 = 6
  }
}
