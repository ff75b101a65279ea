/*
 * Pickaxe weapon with base damage 2 that decides, from its ToolMaterial, which blocks it can
 * harvest and how fast it breaks them. CanHarvestBlock gates ore and mineral ids on MiningLevel.
 * Other blocks of stone, iron or anvil material are accepted outright, and everything else is
 * deferred to the base class. GetStrengthVsBlock returns the material's efficiency for those
 * materials and for the ids in BlocksEffectiveAgainst.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;
using ProtoBuf;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemPickaxe : ItemWeapon
    {
        /// <summary>
        /// Ids that get full efficiency even when their material is not stone, iron or anvil.
        /// Obsidian and emerald are not listed, so they depend on the material check alone.
        /// </summary>
        private static readonly HashSet<Byte> BlocksEffectiveAgainst = new HashSet<Byte>
        {
            (byte)BlockTypes.CobblestoneId,
            (byte)BlockTypes.DoubleSlabStoneId,
            (byte)BlockTypes.SlabStoneId,
            (byte)BlockTypes.StoneId,
            (byte)BlockTypes.SandstoneId,
            (byte)BlockTypes.CobblestoneMossyId,
            (byte)BlockTypes.IronOreId,
            (byte)BlockTypes.IronBlockId,
            (byte)BlockTypes.CoalOreId,
            (byte)BlockTypes.GoldBlockId,
            (byte)BlockTypes.GoldOreId,
            (byte)BlockTypes.DiamondOreId,
            (byte)BlockTypes.DiamondBlockId,
            (byte)BlockTypes.IceId,
            (byte)BlockTypes.NetherrackId,
            (byte)BlockTypes.LapisOreId,
            (byte)BlockTypes.LapisBlockId,
            (byte)BlockTypes.RedstoneOreId,
            (byte)BlockTypes.RedstoneOreIdActice,
            (byte)BlockTypes.RedSandstoneId
        };

        public ItemPickaxe(short id, ToolMaterial toolMaterial) : base(id, 2, toolMaterial)
        {
        }

        public override Boolean CanHarvestBlock(Block.Block block)
        {
            switch (block.Id)
            {
                case (Byte)BlockTypes.ObsidianId:
                    // Obsidian needs a mining level of exactly 3; a level of 2 returns false, and
                    // so would any level above 3.
                    return ToolMaterial.MiningLevel == 3;
                case (Byte)BlockTypes.DiamondBlockId:
                case (Byte)BlockTypes.DiamondOreId:
                    // Diamond, gold, redstone and emerald ids need level 2 or more, and iron and
                    // lapis need level 1 or more, so a level 0 pickaxe harvests none of them.
                    return ToolMaterial.MiningLevel >= 2;
                case (Byte)BlockTypes.GoldBlockId:
                case (Byte)BlockTypes.GoldOreId:
                    return ToolMaterial.MiningLevel >= 2;
                case (Byte)BlockTypes.IronBlockId:
                case (Byte)BlockTypes.IronOreId:
                    return ToolMaterial.MiningLevel >= 1;
                case (Byte)BlockTypes.LapisBlockId:
                case (Byte)BlockTypes.LapisOreId:
                    return ToolMaterial.MiningLevel >= 1;
                case (Byte)BlockTypes.RedstoneOreId:
                case (Byte)BlockTypes.RedstoneOreIdActice:
                    return ToolMaterial.MiningLevel >= 2;
                case (Byte)BlockTypes.EmeraldOreId:
                case (Byte)BlockTypes.EmeraldBlockId:
                    return ToolMaterial.MiningLevel >= 2;
                default:
                    // Ids not listed above are harvestable whenever their material is stone, iron
                    // or anvil, regardless of mining level.
                    if (block.Material == BlockMaterial.Stone
                        || block.Material == BlockMaterial.Iron
                        || block.Material == BlockMaterial.Anvil)
                        return true;
                    return base.CanHarvestBlock(block);
            }
        }

        public override float GetStrengthVsBlock(Block.Block block)
        {
            // A null block skips straight to the base class.
            if (block != null && (block.Material == BlockMaterial.Stone || block.Material == BlockMaterial.Iron || block.Material == BlockMaterial.Anvil || BlocksEffectiveAgainst.Contains(block.Id)))
            {
                return ToolMaterial.EfficiencyOnProperMaterial;
            }
            return base.GetStrengthVsBlock(block);
        }
    }
}
