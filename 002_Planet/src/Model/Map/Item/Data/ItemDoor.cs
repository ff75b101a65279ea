/*
 * Places a door as two stacked blocks: the lower one at the target position from the metadata's
 * low byte, and the upper one directly above from its high byte. Metadata comes from the player's
 * facing, and the placement check covers only the hit position.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    public class ItemDoor : Item
    {
        public override ItemCategory ItemCategory => ItemCategory.Doors;

        public ItemDoor(short id, short blockId) : base(id, blockId) { }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
                return false;

            var metadata = blockInHand.GetMetadata(playerController.GetPlayerDirection(), hitPosition);
            var blockData = blockDataFactory.CreateBlockData(blockInHand);

            // Rejects the placement before either half is written if the player's bounds overlap.
            var boundingBoxes = blockInHand.GetCollisionBoundingBoxes(position, blockData.Metadata);
            if (playerController.BoundingBoxIntersectWith(boundingBoxes))
                return false;

            blockData.Data = metadata.DataLo;
            blocksProcessService.PutBlockData(blockInHand.Id, blockData.Data, position);

            var upperPosition = new Vector3i(position.X, position.Y + 1, position.Z);
            blockData.Data = metadata.DataHi;
            // The upper write passes two false flags to PutBlockData, as the bed's second half
            // does.
            blocksProcessService.PutBlockData(blockInHand.Id, blockData.Data, upperPosition, false, false);

            return true;
        }
    }
}
