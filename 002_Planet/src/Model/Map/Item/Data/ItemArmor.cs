/*
 * Defines wearable armor items by type and material, with a stack size of 1 and damage reduction
 * and durability read from the material. Leather pieces get a default packed color when none is
 * set. Using leather armor on block 118 hands it to the block process service when the cauldron
 * entry for that position has metadata 0 and the block's metadata is above 0.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    public class ItemArmor : Item
    {
        public static byte[] MaxDamageArray = { 11, 16, 15, 13 };

        public byte DamageReduceAmount { get; private set; }

        public ArmorMaterial Material { get; private set; }

        public ArmorType Type { get; private set; }

        public ItemArmor(short id, ArmorType armorType, ArmorMaterial armorMaterial) : base(id)
        {
            Type = armorType;
            Material = armorMaterial;

            MaxStackSize = 1;
            // The armor type's byte value indexes the material's reduction table, and
            // MaxDurability comes from the material's indexer for the same type.
            DamageReduceAmount = armorMaterial.DamageReductionAmountArray[(byte)armorType];
            MaxDurability = armorMaterial[armorType];
        }

        public override int? ConvertColor(int? rgb)
        {
            // A null or zero color counts as unset, so undyed leather shows the default armor
            // color.
            if (Material == ArmorMaterial.Leather && (!rgb.HasValue || rgb.Value == 0))
                return BlockColors.PackColor(BlockColors.DefaultArmorColor);
            return rgb;
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            var block = map.GetBlockData(hitPosition);
            var chunk = map.GetChunk(Chunk.ToChunkPosition(hitPosition));

            if (block.Id == 118 && Material == ArmorMaterial.Leather)
            {
                // Y >> 4 selects the chunklet covering 16 rows: for example, Y 37 gives index 2.
                if (chunk.Chunklets[hitPosition.Y >> 4].CauldronsInfos[Chunklet.ToLocalPosition(hitPosition)].Metadata == 0 && block.Metadata > 0)
                    blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), block.ToTDL());
                // For leather on block 118 the result is true whether or not anything was applied.
                return true;
            }

            return false;
        }
    }
}
