/*
 * Protobuf-net enum of text message types, with wire values 0 to 6 equal to the C# constants.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pTextMessageType")]
  public enum pTextMessageType
  {
    /// <summary>
    /// CHAT is 0, so a message whose type is never set reads as CHAT, not as ALERT or a widget
    /// message.
    /// </summary>
    [ProtoEnum(Name = @"CHAT", Value = 0)]
    CHAT = 0,
    [ProtoEnum(Name = @"ALERT", Value = 1)]
    ALERT = 1,
    [ProtoEnum(Name = @"MINIGAME_WIDGET", Value = 2)]
    MINIGAME_WIDGET = 2,
    [ProtoEnum(Name = @"UNKNOWN_TEXT_MESSAGE_TYPE1", Value = 3)]
    UNKNOWN_TEXT_MESSAGE_TYPE1 = 3,
    [ProtoEnum(Name = @"UNKNOWN_TEXT_MESSAGE_TYPE2", Value = 4)]
    UNKNOWN_TEXT_MESSAGE_TYPE2 = 4,
    [ProtoEnum(Name = @"UNKNOWN_TEXT_MESSAGE_TYPE3", Value = 5)]
    UNKNOWN_TEXT_MESSAGE_TYPE3 = 5,
    [ProtoEnum(Name = @"UNKNOWN_TEXT_MESSAGE_TYPE4", Value = 6)]
    UNKNOWN_TEXT_MESSAGE_TYPE4 = 6
  }
}
