/*
 * Fires a dispenser block once each time it goes from unpowered to powered. OnNeighborBlockChange
 * reads power from the block itself or from the block above it, and compares that with bit 8 of
 * the metadata, which records the powered state. On a rise it sets the bit and calls Dispense; on
 * a fall it clears the bit; otherwise it does nothing, so staying powered does not fire again.
 */
using Planet.Model.Map;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
    public class DispenserBlockDecorator : BlockDecorator
    {
        private readonly IMap _map;
        private readonly ISingleplayerPutBlockService _putBlockService;

        public DispenserBlockDecorator(IMap map, ISingleplayerPutBlockService putBlockService)
        {
            _map = map;
            _putBlockService = putBlockService;
        }

        public override void OnNeighborBlockChange(Vector3i currentBlockPosition, bool canProvidePower,  ISingleplayerTileEntity tileEntity = null)
        {
            var blockData = _map.GetBlockData(currentBlockPosition);
            var metaActive = (blockData.Metadata & 8) == 8;
            var hasPower = _putBlockService.IsBlockPowered(currentBlockPosition) || _putBlockService.IsBlockPowered(currentBlockPosition + Vector3i.Up);
            
            if (hasPower && !metaActive)
            {
                // Bit 8 is written before dispensing, so a further neighbour change while still
                // powered takes neither branch.
                var newMeta = (byte)(blockData.Metadata | 8);
                _putBlockService.PutBlockData(Block.Id, newMeta, currentBlockPosition);
                
                Dispense((ISingleplayerDispenserTileEntity) tileEntity, currentBlockPosition);
            }
            else if (!hasPower && metaActive)
            {
                var newMeta = (byte) (blockData.Metadata & ~8); 
                _putBlockService.PutBlockData(Block.Id, newMeta, currentBlockPosition);
            }
        }

        /// <summary>
        /// Reads the facing from the block's current metadata and passes the position and that
        /// direction to the tile entity; with a null tile entity nothing is dispensed.
        /// </summary>
        protected virtual void  Dispense(ISingleplayerDispenserTileEntity tileEntity, Vector3i position)
        {
            var blockData = _map.GetBlockData(position);
            var direction = Block.GetDirection(blockData.Metadata);
            tileEntity?.Dispense((Vector3) position, (Vector3i) direction);
        }
    }
}
