/*
 * Golden apple item with two variants, metadata 0 and 1, whose names come from the Items sheet.
 * The names stay null until UpdateLocalization runs. GetName indexes the array directly, so
 * metadata must be 0 or 1.
 */
using System;
using Planet.Enums;
using ProtoBuf;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemGoldApple : Item
    {
        public override int SubItemsCount => _itemNames.Length;

        private readonly String[] _itemNames = new String[2];

        public ItemGoldApple(short id) : base(id)
        {
            
        }

        public override string GetName(short metadata = 0)
        {
            return _itemNames[metadata];
        }

        public override bool IsValidMetadata(short metaData)
        {
            // Always compares against 2, the array length.
            return metaData < SubItemsCount;
        }

        public override void UpdateLocalization()
        {
            _itemNames[0] = LangResources.Get(LangResources.Items.GoldenApple, "Items");
            _itemNames[1] = LangResources.Get(LangResources.Items.EnchantedGoldenApple, "Items");
        }
    }
}
