/*
 * Protobuf-net enum of task states 1 to 3. No member is 0, so default(pTaskState) is not LOCKED.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pTaskState")]
  public enum pTaskState
  {
    [ProtoEnum(Name = @"LOCKED", Value = 1)]
    LOCKED = 1,
    [ProtoEnum(Name = @"ACTIVE", Value = 2)]
    ACTIVE = 2,
    [ProtoEnum(Name = @"DONE", Value = 3)]
    DONE = 3
  }
}
