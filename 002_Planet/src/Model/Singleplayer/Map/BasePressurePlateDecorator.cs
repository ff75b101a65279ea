/*
 * Shared behaviour for pressure-plate-like blocks. A subclass reports collisions through
 * UpdateState, which toggles the lowest metadata bit through the put-block service and notifies
 * neighbours both at the plate and at the block below it. Breaking a plate whose metadata carries
 * a redstone strength above zero sends the same notifications. The plate drops its item after a
 * neighbour removal only when the direction passed in is Vector3i.Up.
 */
using System.Linq;
using Planet.Model.Map;
using Planet.Service.SinglePlayer;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Map
{
    public abstract class BasePressurePlateDecorator : BlockDecorator
    {
        private readonly IMap _map;
        private readonly ISingleplayerPutBlockService _putBlockService;
        
        protected BasePressurePlateDecorator(
            IMap map, 
            ISingleplayerPutBlockService putBlockService)
        {
            _map = map;
            _putBlockService = putBlockService;
        }
        
        public override void OnBreakBlock(Vector3i position, byte metadata = 0)
        {
            if (Block.GetRedstoneStrength(metadata) > 0)
            {
                NotifyNeighbors(position);
            }
        }

        public override protocol.pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position,
            Vector3i direction)
        {
            // Every direction other than Up yields no drop.
            if (direction != Vector3i.Up)
            {
                return null;
            }
            
            var item = GetDropBlocks().FirstOrDefault();
            if (item == null)
            {
                SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ");
            }

            return item;
        }
        
        protected void UpdateState(Vector3i position, bool isCollided)
        {
            // Bit 0 is set on collision and cleared otherwise. For example, metadata 6 with a
            // collision becomes 7, and 7 without one becomes 6.
            var meatadataBlock = _map.GetBlockData(position).Metadata;
            var newMeatadataBlock =
                isCollided ? (byte) (meatadataBlock | 1) : (byte) (meatadataBlock & ~1);
            // Nothing is written and no neighbours are notified when the bit already matched, so
            // repeated calls with the same collision state touch nothing.
            if (meatadataBlock == newMeatadataBlock)
            {
                return; // no changes
            }

            _putBlockService.PutBlockData(Block.Id, newMeatadataBlock, position);
            NotifyNeighbors(position);
        }

        /// <summary>
        /// Neighbours are updated around the plate's own position and around the block directly
        /// beneath it.
        /// </summary>
        private void NotifyNeighbors(Vector3i position)
        {
            _putBlockService.NotifyNeighborsOfStateChange(position, true);
            _putBlockService.NotifyNeighborsOfStateChange(position + Vector3i.Down, true);
        }
    }
}
