/*
 * Protobuf-net enum of payable task kinds, with wire values 1 to 14 equal to the C# constants.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pPayableTaskType")]
  public enum pPayableTaskType
  {
    /// <summary>
    /// No member is 0, so default(pPayableTaskType) names no task, and checks on an unset value
    /// must handle 0 separately.
    /// </summary>
    [ProtoEnum(Name = @"SPONSORED_VIDEO", Value = 1)]
    SPONSORED_VIDEO = 1,
    [ProtoEnum(Name = @"TWITTER_POST", Value = 2)]
    TWITTER_POST = 2,
    [ProtoEnum(Name = @"TWITTER_FOLLOW", Value = 3)]
    TWITTER_FOLLOW = 3,
    [ProtoEnum(Name = @"FACEBOOK_POST", Value = 4)]
    FACEBOOK_POST = 4,
    [ProtoEnum(Name = @"FACEBOOK_LIKE", Value = 5)]
    FACEBOOK_LIKE = 5,
    [ProtoEnum(Name = @"YOUTUBE", Value = 6)]
    YOUTUBE = 6,
    [ProtoEnum(Name = @"COMMUNITY", Value = 7)]
    COMMUNITY = 7,
    /// <summary>
    /// The name suffixes here start at 0, but the wire values run from 8 to 11. Code must use the
    /// enum member or its Value as the number, not the suffix.
    /// </summary>
    [ProtoEnum(Name = @"UNKNOWN_PAYABLE_TASK0", Value = 8)]
    UNKNOWN_PAYABLE_TASK0 = 8,
    [ProtoEnum(Name = @"UNKNOWN_PAYABLE_TASK1", Value = 9)]
    UNKNOWN_PAYABLE_TASK1 = 9,
    [ProtoEnum(Name = @"UNKNOWN_PAYABLE_TASK2", Value = 10)]
    UNKNOWN_PAYABLE_TASK2 = 10,
    [ProtoEnum(Name = @"UNKNOWN_PAYABLE_TASK3", Value = 11)]
    UNKNOWN_PAYABLE_TASK3 = 11,
    /// <summary>
    /// Tasks that pay for announcing a change of prices or of the item panel.
    /// </summary>
    [ProtoEnum(Name = @"PRICE_CHANGE_5_5_18", Value = 12)]
    PRICE_CHANGE_5_5_18 = 12,
    [ProtoEnum(Name = @"PRICE_CHANGE_31_5_18", Value = 13)]
    PRICE_CHANGE_31_5_18 = 13,
    [ProtoEnum(Name = @"ITEM_PANEL_UPDATE_27_7_18", Value = 14)]
    ITEM_PANEL_UPDATE_27_7_18 = 14
  }
}
