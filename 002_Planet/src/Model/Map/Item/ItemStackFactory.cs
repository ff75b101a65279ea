/*
 * Builds ItemStacks from an item id or from a protocol pItemStack, looking the Item up in the item
 * set. For an id with no item, a placeholder item is built on each call, with mesh builder,
 * texture and localization set up, and is not stored in the set. The color is passed through the
 * item's ConvertColor before the stack is built.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Item.Data;
using Zenjector.Interface;
using protocol;

namespace Planet.Model.Map.Item
{
    public class ItemStackFactory : IItemStackFactory, IReleasable
    {
        private readonly IBlockSet _blockSet;
        private readonly IItemMeshBuilder _itemMeshBuilder;
        private readonly IItemSet _itemSet;

        public ItemStackFactory(IItemSet itemSet, IBlockSet blockSet, IItemMeshBuilder itemMeshBuilder)
        {
            _itemSet = itemSet;
            _blockSet = blockSet;
            _itemMeshBuilder = itemMeshBuilder;
        }

        public ItemStack CreateItemStack(int itemId, byte stackSize = 1, int itemDamage = 0, int? rgb = null)
        {
            Item item = _itemSet[itemId];
            if (item == null)
            {
                // Built fresh on every call, so two stacks with the same unknown id hold different
                // Item instances.
                item = new UnknownItem((short) itemId).SetDontAddToPalette(true).SetItemCategory(ItemCategory.Unknown).SetKeyName(LangResources.Items.Unknown).SetTextureName("unknown_item");
                item.InitBuilder(_itemMeshBuilder);
                item.RegisterTexture(_blockSet.AtlasResources);
                item.UpdateLocalization();
            }

            rgb = item.ConvertColor(rgb);
            return new ItemStack(item, stackSize, itemDamage, rgb);
        }

        public ItemStack CreateItemStack(pItemStack pItemStack)
        {
            int itemId = pItemStack.item.type;
            byte stackSize = (byte) pItemStack.size;
            int itemDamage = pItemStack.item.metadata;
            // The color is read only when rgbSpecified is set; otherwise it stays null and the
            // stack has no color.
            int? rgb = pItemStack.item.rgbSpecified ? (int?) pItemStack.item.rgb : null;
            return CreateItemStack(itemId, stackSize, itemDamage, rgb);
        }
        
        /// <summary>
        /// Returns an empty list, as the factory holds nothing to hand back.
        /// </summary>
        public IList<IReleasable> Release()
        {
            return new List<IReleasable>();
        }
    }
}
