/*
 * Protobuf-net enum of movement states, with wire values 0 to 11 equal to the C# constants.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pMovementType")]
  public enum pMovementType
  {
    /// <summary>
    /// NONE is 0, so it is the value of default(pMovementType) and of any field of this type that
    /// is never assigned.
    /// </summary>
    [ProtoEnum(Name = @"NONE", Value = 0)]
    NONE = 0,
    [ProtoEnum(Name = @"WALKING", Value = 1)]
    WALKING = 1,
    [ProtoEnum(Name = @"SNEAKING", Value = 2)]
    SNEAKING = 2,
    [ProtoEnum(Name = @"SWIMMING", Value = 3)]
    SWIMMING = 3,
    [ProtoEnum(Name = @"SPRINTING", Value = 4)]
    SPRINTING = 4,
    [ProtoEnum(Name = @"JUMPING", Value = 5)]
    JUMPING = 5,
    [ProtoEnum(Name = @"SPRINT_JUMPING", Value = 6)]
    SPRINT_JUMPING = 6,
    [ProtoEnum(Name = @"ELYTRING", Value = 7)]
    ELYTRING = 7,
    /// <summary>
    /// Values 8 to 10 are held by named members, so FLYING takes 11 as the next number.
    /// </summary>
    [ProtoEnum(Name = @"UNKNOWN_MOVEMENT_TYPE1", Value = 8)]
    UNKNOWN_MOVEMENT_TYPE1 = 8,
    [ProtoEnum(Name = @"UNKNOWN_MOVEMENT_TYPE2", Value = 9)]
    UNKNOWN_MOVEMENT_TYPE2 = 9,
    [ProtoEnum(Name = @"UNKNOWN_MOVEMENT_TYPE3", Value = 10)]
    UNKNOWN_MOVEMENT_TYPE3 = 10,
    /// <summary>
    /// Flying in creative mode.
    /// </summary>
    [ProtoEnum(Name = @"FLYING", Value = 11)]
    FLYING = 11
  }
}
