/*
 * Turns a block with empty space beneath it, together with the stack of matching blocks above it,
 * into falling-block entities. Both placement and a neighbour change run the same test, that the
 * block directly below is empty. CreateFallingBlock then walks upward and spawns one entity per
 * block.
 */
using Planet.Model;
using Planet.Model.Map;
using Planet.Model.Map.Block.Material;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.SinglePlayer;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
    public class FallingBlockDecorator : BlockDecorator
    {
        private readonly IMap _map;
        /// <summary>
        /// Entities spawn at the centre of the block in X and Z but at its base in Y.
        /// </summary>
        private readonly Vector3 _blockOffset = new Vector3(.5f, 0, .5f);
        private readonly IEntityPhysicsService _entityPhysicsService;
        private const int DelayBeforeUpdateEntityInTicks = 4;
        private readonly IBlockDecoratorSet _blockSet;

        public FallingBlockDecorator(IMap map, 
            IEntityPhysicsService entityPhysicsService,
            IBlockDecoratorSet blockSet)
        {
            _map = map;
            _entityPhysicsService = entityPhysicsService;
            _blockSet = blockSet;
        }

        public override void OnNeighborBlockChange(Vector3i currentBlockPosition, bool canProvidePower,  ISingleplayerTileEntity tileEntity = null)
        {
            if (NeedCreateFallingBlock(currentBlockPosition))
            {
                CreateFallingBlock(currentBlockPosition);
            }
        }

        public override void OnPutBlock(Vector3i worldPosition)
        {
            if (NeedCreateFallingBlock(worldPosition))
            {
                CreateFallingBlock(worldPosition);
            }
        }

        private void CreateFallingBlock(Vector3i position)
        {
            var block = _map.GetBlockData(position);
            var delay = 0;
            // The walk continues only while the block set maps the id to this same decorator
            // instance, so it stops at the first block handled by another decorator, including the
            // starting block.
            while((object)_blockSet[block.Id] == this)
            {
                delay ++;
                // Delays grow with height: the first block gets 4 ticks, the next 8, then 12, so
                // upper blocks start later.
                _entityPhysicsService.CreateFallingBlock((Vector3)position + _blockOffset, new ItemKey(block.Id, block.Metadata), delay * DelayBeforeUpdateEntityInTicks);
                position += Vector3i.Up;
                block = _map.GetBlockData(position);
            }
        }

        private bool NeedCreateFallingBlock(Vector3i position)
        {
            var below = position + Vector3i.Down;
            return _map.GetBlockData(below).IsEmpty;
        }
    }
}
