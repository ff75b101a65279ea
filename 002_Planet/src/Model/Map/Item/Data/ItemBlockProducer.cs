/*
 * An item that is not a block itself but places the block passed in as blockInHand. It follows the
 * same steps as ItemBlock.Use: a placement check, metadata from the player's facing or the clicked
 * side, a collision test against the player, and then one write.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    public class ItemBlockProducer : Item
    {
        public ItemBlockProducer(short id, short blockId) : base(id, blockId) { }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
                return false;

            var metadata = blockInHand.GetMetadata(blockInHand.IsPlacedRelativePlayer() ? playerController.GetPlayerDirection() : side, hitPosition, (byte)itemStack.ItemDamage);
            var blockData = blockDataFactory.CreateBlockData(blockInHand);
            // Only the metadata's low byte is stored.
            blockData.Data = metadata.DataLo;

            var boundingBoxes = blockInHand.GetCollisionBoundingBoxes(position, blockData.Metadata);
            if (playerController.BoundingBoxIntersectWith(boundingBoxes))
                return false;

            // Writes blockInHand.Id, not the block id given to the constructor.
            blocksProcessService.PutBlockData(blockInHand.Id, blockData.Data, position);
            return true;
        }
    }
}
