/*
 * Protobuf-net enum of shop product types, with wire values 0 to 10 equal to the C# constants.
 */
using ProtoBuf;
namespace protocol
{
  [ProtoContract(Name = @"pProductType")]
  public enum pProductType
  {
    /// <summary>
    /// REMOVE_ADS is 0, so any product-type field that is never set reads as REMOVE_ADS, not as an
    /// empty or unknown type.
    /// </summary>
    [ProtoEnum(Name = @"REMOVE_ADS", Value = 0)]
    REMOVE_ADS = 0,
    [ProtoEnum(Name = @"SKIN", Value = 1)]
    SKIN = 1,
    [ProtoEnum(Name = @"INVENTORY_ITEM", Value = 2)]
    INVENTORY_ITEM = 2,
    [ProtoEnum(Name = @"PACK", Value = 3)]
    PACK = 3,
    [ProtoEnum(Name = @"COINS", Value = 4)]
    COINS = 4,
    /// <summary>
    /// Values 5 to 9 are named members, so BUY_CHUNK takes 10 as the next free number.
    /// </summary>
    [ProtoEnum(Name = @"UNKNOWN_SHOP_ITEM_TYPE1", Value = 5)]
    UNKNOWN_SHOP_ITEM_TYPE1 = 5,
    [ProtoEnum(Name = @"UNKNOWN_SHOP_ITEM_TYPE2", Value = 6)]
    UNKNOWN_SHOP_ITEM_TYPE2 = 6,
    [ProtoEnum(Name = @"UNKNOWN_SHOP_ITEM_TYPE3", Value = 7)]
    UNKNOWN_SHOP_ITEM_TYPE3 = 7,
    [ProtoEnum(Name = @"UNKNOWN_SHOP_ITEM_TYPE4", Value = 8)]
    UNKNOWN_SHOP_ITEM_TYPE4 = 8,
    [ProtoEnum(Name = @"UNKNOWN_SHOP_ITEM_TYPE5", Value = 9)]
    UNKNOWN_SHOP_ITEM_TYPE5 = 9,
    /// <summary>
    /// Buying a chunk to rent.
    /// </summary>
    [ProtoEnum(Name = @"BUY_CHUNK", Value = 10)]
    BUY_CHUNK = 10
  }
}
