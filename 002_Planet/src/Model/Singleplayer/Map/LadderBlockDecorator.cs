/*
 * Decides whether this block drops when its neighbour in a horizontal direction is removed. It
 * returns the first drop only when the block at position + direction has a facing, read from its
 * own metadata, that points back to position. It returns null for up, down or any other facing.
 */
using System.Linq;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using Vector3i = Planet.Tools.Map.Vector3i;

namespace Planet.Model.Singleplayer.Map
{
    public class LadderBlockDecorator : BlockDecorator
    {
        public override protocol.pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position, Vector3i direction)
        {
            if (direction == Vector3i.Up || direction == Vector3i.Down)
            {
                return null;
            }

            var targetPosition = position + direction;
            var targetBlockData = map.GetBlockData(targetPosition);
            var targetBlock = map.GetBlock(targetBlockData.Id);
            var targetDirection = targetBlock.GetDirection(targetBlockData.Metadata);

            var itemStack = GetDropBlocks().FirstOrDefault();
            if (itemStack == null)
            {
                SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ", false);
            }

            if (targetPosition + (Vector3i)targetDirection != position)
            {
                return null;
            }
            return itemStack;
        }
    }
}
