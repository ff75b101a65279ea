/*
 * Hoe weapon with base damage 1. Its Use passes a clicked dirt, grass or grass path block to the
 * blocks process service, but only when the block above it is empty.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using ProtoBuf;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemHoe : ItemWeapon
    {
        public ItemHoe(short id, ToolMaterial toolMaterial) : base(id, 1, toolMaterial)
        {
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            BlockData blockData = map.GetBlockData(hitPosition);
            // The cell directly above the clicked block (Y + 1) must be empty; otherwise nothing
            // is applied.
            if (map.GetBlockData(new Vector3i(hitPosition.X, hitPosition.Y + 1, hitPosition.Z)).IsEmpty)
            {
                if (blockData.Id == (int) BlockTypes.DirtId || blockData.Id == (int) BlockTypes.GrassId || blockData.Id == (int) BlockTypes.GrassPathId)
                {
                    blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), blockData.ToTDL());
                }
            }
            // Returns true whether or not anything was applied.
            return true;
        }
    }
}
