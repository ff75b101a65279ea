/*
 * Places a bed as two blocks along the player's facing. One block comes from the metadata's low
 * byte at the target position, and the other comes from its high byte one step further in that
 * direction.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    public class ItemBed : Item
    {
        public ItemBed(short id) : base(id, 26) { }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            var playerDir = playerController.GetPlayerDirection();
            // Both the hit cell and the cell one step along the player's facing must accept
            // placement, or nothing is written.
            if (!blockInHand.CanBePlaced(side, hitPosition) || !blockInHand.CanBePlaced(side, hitPosition + (Vector3i)playerDir))
                return false;

            var metadata = blockInHand.GetMetadata(playerDir, hitPosition, (byte)itemStack.ItemDamage);
            var blockData = blockDataFactory.CreateBlockData(blockInHand);

            blockData.Data = metadata.DataLo;

            var boundingBoxes = blockInHand.GetCollisionBoundingBoxes(position, blockData.Metadata);
            if (playerController.BoundingBoxIntersectWith(boundingBoxes))
                return false;

            // The second write reuses the same blockData object with the high byte and passes two
            // false flags to PutBlockData.
            blocksProcessService.PutBlockData((byte)BlockId, blockData.Data, position);

            blockData.Data = metadata.DataHi;
            blocksProcessService.PutBlockData((byte)BlockId, blockData.Data, position + (Vector3i)playerDir, false, false);

            return true;
        }
    }
}
