using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// How an account signs in: by device (guest), Facebook, e-mail or Kongregate.
  /// </summary>
  [ProtoContract(Name = @"pCredentialsType")]
  public enum pCredentialsType
  {
    [ProtoEnum(Name = @"GUEST", Value = 0)]
    GUEST = 0,
    [ProtoEnum(Name = @"FACEBOOK", Value = 1)]
    FACEBOOK = 1,
    [ProtoEnum(Name = @"EMAIL", Value = 2)]
    EMAIL = 2,
    [ProtoEnum(Name = @"KONGREGATE", Value = 3)]
    KONGREGATE = 3
  }
}
