/*
 * Home point item that can be placed only on the top face of a block, at the adjacent position,
 * when that position is empty or holds a replaceable block. Use returns false when either check
 * fails. It returns true after handing the item to the blocks process service.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using ProtoBuf;
using Planet.Tools.Map;
using Planet.Tools.Extensions;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemHomePoint : Item
    {
        public ItemHomePoint(short id) : base(id)
        {
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (side != CardinalDirections.Top)
            {
                return false;
            }
            Block.Block block = map.GetBlock(position);
            // A null block counts as free space; only a present block that is not replaceable
            // stops the placement.
            if (block != null && !block.IsReplaceable(position))
            {
                return false;
            }
            blocksProcessService.ApplyItemToBlock(position, itemStack.ToPItem(), map.GetBlockData(position).ToTDL());
            return true;
        }
    }
}
