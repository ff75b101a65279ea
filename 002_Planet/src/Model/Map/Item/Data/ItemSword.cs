/*
 * Sword tool with base damage 4 that harvests only webs. It digs webs at 15, plant, vine, coral
 * and leaf materials at 1.5, and everything else at 1. It wears by 1 per entity hit and by 2 per
 * destroyed block with nonzero hardness, which is the reverse of ItemTool's costs.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    /// <summary>
    /// Sword item model representation
    /// </summary>
    public class ItemSword : ItemWeapon
    {
        #region Constructor

        public ItemSword(short id, ToolMaterial toolMaterial) : base(id, 4, toolMaterial)
        {
        }

        #endregion

        public override bool CanHarvestBlock(Block.Block block)
        {
            return block.Id == WellKnownBlock.Web;
        }

        public override float GetStrengthVsBlock(Block.Block block)
        {
            // The web id is checked before material, so webs always get 15.
            if (block.Id == WellKnownBlock.Web)
                return 15;

            BlockMaterial mat = block.Material;
            if (mat == BlockMaterial.Plants || mat == BlockMaterial.Vines || mat == BlockMaterial.Coral ||
                mat == BlockMaterial.Leaves)
                return 1.5f;
            return 1;
        }

        public override bool HitEntity(ItemStack itemStack)
        {
            itemStack.DamageItem(1);
            return true;
        }

        public override bool OnBlockDestroyed(IMap map, ItemStack itemStack, byte id)
        {
            // Hardness within 0.000001 of zero costs no durability.
            if (!MathU.Approximately(map.GetBlock(id).BlockHardness, 0.0f, 0.000001f))
            {
                itemStack.DamageItem(2);
            }
            return true;
        }
    }
}
