/*
 * Flint and steel item with 65 durability. Use either applies it to TNT that was clicked or, where
 * fire may go on the clicked face, applies it at the empty adjacent position. It always returns
 * true, so a click is reported as handled even when nothing happened.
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
    public class ItemFlintAndSteel : Model.Map.Item.Item
    {
        public ItemFlintAndSteel(short id) : base(id)
        {
            MaxDurability = 65;
        }

        public override Boolean Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            // This value is the block at the adjacent position next to the clicked face, while
            // hitBlockDataName holds the clicked block itself.
            BlockData hitBlockData = map.GetBlockData(position);
            BlockData hitBlockDataName = map.GetBlockData(hitPosition);

            if (hitBlockDataName.Id == (Byte) BlockTypes.TntId)
            {
                blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), hitBlockDataName.ToTDL());
            }
            else if (blockSet[(Byte) BlockTypes.FireId].CanBePlaced(side, hitPosition))
            {
                if (map.GetBlockData(position).IsEmpty)
                {
                    blocksProcessService.ApplyItemToBlock(position, itemStack.ToPItem(), hitBlockData.ToTDL());
                }
            }

            return true;
        }
    }
}
