/*
 * Protobuf-net enum of the four parts of the day, with wire values 0 to 3. DAY, as 0, is the
 * default.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pPartOfDay")]
  public enum pPartOfDay
  {
    [ProtoEnum(Name = @"DAY", Value = 0)]
    DAY = 0,
    [ProtoEnum(Name = @"EVENING", Value = 1)]
    EVENING = 1,
    [ProtoEnum(Name = @"NIGHT", Value = 2)]
    NIGHT = 2,
    [ProtoEnum(Name = @"MORNING", Value = 3)]
    MORNING = 3
  }
}
