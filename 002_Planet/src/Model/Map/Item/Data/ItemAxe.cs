/*
 * Defines the axe weapon. It can harvest wood and plant blocks, and it mines faster on those, on
 * vines, and on a fixed set of block ids filled once by the static constructor.
 */
using System.Collections.Generic;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;


namespace Planet.Model.Map.Item.Data
{
    public class ItemAxe : ItemWeapon
    {
        private static readonly HashSet<byte> BlocksEffectiveAgainst;

        public override UnityEngine.Vector3 DroppableItemCorrectionRotate => new UnityEngine.Vector3(-30, -100, 180);

        public ItemAxe(short id, ToolMaterial toolMaterial) : base(id, 3, toolMaterial) { }

        public override bool CanHarvestBlock(Block.Block block)
        {
            return block.Material == BlockMaterial.Wood || block.Material == BlockMaterial.Plants;
        }

        /// <summary>
        /// Null or non-matching blocks fall back to the base strength, and matching ones use the
        /// tool material's proper-material efficiency. Vines speed up mining but are not
        /// harvestable according to CanHarvestBlock.
        /// </summary>
        public override float GetStrengthVsBlock(Block.Block block)
        {
            return block != null && (block.Material == BlockMaterial.Wood || block.Material == BlockMaterial.Plants ||
                                     block.Material == BlockMaterial.Vines || BlocksEffectiveAgainst.Contains(block.Id))
                ? ToolMaterial.EfficiencyOnProperMaterial
                : base.GetStrengthVsBlock(block);
        }

        static ItemAxe()
        {
            BlocksEffectiveAgainst = new HashSet<byte>()
                {
                    5,
                    47,
                    17,
                    54,
                    43,
                    44,
                    86,
                    91,
                    65,
                    103
                };
        }
    }

}
