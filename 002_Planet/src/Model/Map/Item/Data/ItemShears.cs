/*
 * Shears tool with 238 durability and a custom material. CanHarvestBlock accepts cobweb, dead
 * bush, leaves, tripwire and redstone wire. GetStrengthVsBlock gives those 15, wool 5, and
 * everything else the base value. Use passes a clicked tripwire to the blocks process service only
 * when two of its metadata bits are in the required state.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using ProtoBuf;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemShears : ItemTool
    {
        public ItemShears(short id) : base(id, 1, ToolMaterial.Custom)
        {
            MaxDurability = 238;
        }

        public override bool CanHarvestBlock(Block.Block block)
        {
            return block.Id == (int) BlockTypes.CobwebId || block.Id == (int) BlockTypes.DeadBushId
                || block.Material == BlockMaterial.Leaves || block.Id == (int) BlockTypes.TripwireId
                || block.Id == (int) BlockTypes.RedstoneWireId;
        }

        public override float GetStrengthVsBlock(Block.Block block)
        {
            if (CanHarvestBlock(block))
            {
                // Harvestable blocks are checked before wool, so a block matching both would get
                // 15.
                return 15.0f;
            }
            if (block.Id == (int) BlockTypes.WoolId)
            {
                return 5.0f;
            }
            return base.GetStrengthVsBlock(block);
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand,
            CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map,
            IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            BlockData hitBlockData = map.GetBlockData(hitPosition);
            // Bit 0x04 must be set and bit 0x08 clear. For example, metadata 0x05 passes, while
            // 0x0C fails because the 0x08 bit is set.
            bool generationDeactivated = (hitBlockData.Metadata & 0x04) == 0x04;
            bool attachedToBlock = (hitBlockData.Metadata & 0x08) == 0;
            if (hitBlockData.Id == (int) BlockTypes.TripwireId && generationDeactivated && attachedToBlock)
            {
                blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), hitBlockData.ToTDL());
                return true;
            }
            // Any other block, or a tripwire whose bits don't match, returns false.
            return false;
        }
    }
}
