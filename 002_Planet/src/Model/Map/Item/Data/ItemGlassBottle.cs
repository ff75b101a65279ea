/*
 * Glass bottle item whose Use first handles a clicked cauldron with non-zero metadata, and
 * otherwise handles water at the adjacent position. Both cases hand the item and the block to the
 * blocks process service. The method returns true in every case.
 */
using System;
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
    public class ItemGlassBottle : Item
    {
        public ItemGlassBottle(short id) : base(id)
        {
        }

        public override Boolean Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            BlockData blockData = map.GetBlockData(position);
            BlockData blockDataHit = map.GetBlockData(hitPosition);

            // A cauldron takes priority over water. A cauldron with metadata 0 is passed over and
            // goes on to the water check.
            if (blockDataHit.Id == (Int32) BlockTypes.CauldronId && blockDataHit.Metadata != 0)
            {
                blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), blockDataHit.ToTDL());
                return true;
            }

            // Both flowing and still water ids count, but only at metadata 0; any other water
            // leaves the method returning true with nothing applied.
            if (blockData.Id == (Int32) BlockTypes.WaterId || blockData.Id == (Int32) BlockTypes.WaterStationaryId)
            {
                if (blockData.Metadata == 0)
                {
                    blocksProcessService.ApplyItemToBlock(position, itemStack.ToPItem(), blockData.ToTDL());
                }
            }

            return true;
        }
    }
}
