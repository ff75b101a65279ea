/*
 * Defines a shovel tool that decides which blocks it can harvest, how fast it digs them and what
 * happens when it is used on a block. Digging speed comes from a fixed set of block ids.
 * Harvesting is judged by id for the two snow blocks and by material for everything else, so the
 * two checks follow different rules. Using the shovel reads the clicked block. For one block id
 * with empty space above it, it hands the item and the block to the block-processing service.
 */
using System.Collections.Generic;
using UnityEngine;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    /// <summary>
    /// Shovel item model represent
    /// </summary>
    public class ItemShovel : ItemWeapon
    {
        /// <summary>
        /// Blocks wich receive more damage when attacked using
        /// this weapon
        /// </summary>
        static readonly HashSet<byte> BlocksEffectiveAgainst = new HashSet<byte>
        {
            WellKnownBlock.Snow,
            WellKnownBlock.Gravel,
            WellKnownBlock.Dirt,
            2,
            WellKnownBlock.GrassPath,
            WellKnownBlock.Mycelium,
            WellKnownBlock.Sand,
            WellKnownBlock.SnowBlock,
            WellKnownBlock.SoulSand,
            WellKnownBlock.Clay,
            WellKnownBlock.Farmland
        };

        #region Constructor

        /// <summary>
        /// Base damage 1 is added to the material's DamageVsEntity in ItemTool, so a material with
        /// DamageVsEntity 2 gives Damage 3.
        /// </summary>
        public ItemShovel(short id, ToolMaterial toolMaterial)
            : base(id, 1, toolMaterial)
        {
        }

        #endregion

        public override bool CanHarvestBlock(Block.Block block)
        {
            // True for the two snow block ids and for any block whose material is Dirt or Sand,
            // whatever its id.
            return block.Id == WellKnownBlock.Snow || block.Id == WellKnownBlock.SnowBlock ||
                   block.Material == BlockMaterial.Dirt || block.Material == BlockMaterial.Sand;
        }

        public override float GetStrengthVsBlock(Block.Block block)
        {
            // Blocks in the effective set dig at the material's EfficiencyOnProperMaterial. All
            // other blocks fall back through ItemWeapon to ItemTool's fixed 1.0.
            return BlocksEffectiveAgainst.Contains(block.Id)
                ? ToolMaterial.EfficiencyOnProperMaterial
                : base.GetStrengthVsBlock(block);
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            BlockData hitBlockData = map.GetBlockData(hitPosition);

            // Only this block id reacts, and only when the block directly above (Y + 1) is empty;
            // otherwise nothing is applied.
            if (hitBlockData.Id == 2)
            {
                BlockData aboveBlockData = map.GetBlockData(hitPosition.X, hitPosition.Y + 1, hitPosition.Z);
                if (aboveBlockData.IsEmpty)
                    blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), hitBlockData.ToTDL());
            }

            // Returns true on every path, including when nothing was applied.
            return true;
        }
    }
}
