/*
 * Drops a cactus item after a neighbour removal, except when the direction is Down. For Up, the
 * block at position must now be null. For sideways directions, the material at position must be
 * non-transparent.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Map
{
    public class CactusBlockDecorator : BlockDecorator
    {
        public override protocol.pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position,
            Vector3i direction)
        {
            return direction != Vector3i.Down && (direction == Vector3i.Up
                ? map.GetBlock(position.X, position.Y, position.Z) == null
                : !map.GetBlockMaterial(position.X, position.Y, position.Z).IsTransparent)
                ? EventServiceFactory.CreatePItemStack((int) BlockType.Cactus)
                : null;
        }
    }
}
