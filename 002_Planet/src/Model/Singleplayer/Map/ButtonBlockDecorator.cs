/*
 * Runs buttons as dynamic blocks. UpdateTick compares the redstone strength in the metadata with
 * _activatedBlocks, which maps pressed positions to a tick counter, and clears bit 3 of the data
 * once the counter reaches TickRate (4 for wooden buttons, 2 otherwise). In survival mode, a
 * wooden button touched by an arrow is pressed by setting that bit. Any metadata change is written
 * through the put-block service, and neighbours are notified at the button and at the block in its
 * GetDirection. Activation and breaking also notify neighbours.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.SinglePlayer;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
    public class ButtonBlockDecorator : BlockDecorator, IBlockDynamic
    {
        private readonly ISingleplayerCollisionEntityService _collisionEntityService;
        private readonly IEntityPhysicsService _entityPhysicsService;
        /// <summary>
        /// Keyed by button position. The value counts how many ticks the button has spent pressed.
        /// </summary>
        private readonly Dictionary<Vector3i, int> _activatedBlocks = new Dictionary<Vector3i, int>();
        private readonly IMap _map;
        private readonly ISingleplayerPutBlockService _putBlockService;
        private int TickRate => Block.Id == (int)BlockType.WoodenButton ? 4 : 2;
        
        public ButtonBlockDecorator(
            IMap map,
            ISingleplayerPutBlockService putBlockService,
            IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntityService)
        {
            _map = map;
            _entityPhysicsService = entityPhysicsService;
            _collisionEntityService = collisionEntityService;
            _putBlockService = putBlockService;
        }
        
        public IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival)
        {
            var blockData = _map.GetBlockData(pos);
            var oldData = blockData;
            // True whenever the stored metadata has a positive redstone strength, whatever pressed
            // the button.
            var arrowCollision = Block.GetRedstoneStrength(blockData.Metadata) > 0;
            
            // The dictionary is first brought in line with the stored metadata. A pressed button
            // not yet tracked gets a zero counter, and a released one is dropped.
            if (arrowCollision && !_activatedBlocks.ContainsKey(pos))
            {
                _activatedBlocks.Add(pos, 0);
            }
            else if (!arrowCollision && _activatedBlocks.ContainsKey(pos))
            {
                _activatedBlocks.Remove(pos);
            }

            // Arrow contact keeps a pressed button pressed without advancing its counter. An
            // unpressed button is tracked from 0 and gets bit 3 set.
            if (isSurvival && CheckCollideWithArrow(pos))
            {
                if (!arrowCollision)
                {
                    _activatedBlocks.Add(pos, 0);
                    blockData.Data = (byte) (blockData.Data | 8);
                }
            }
            else if (arrowCollision && _activatedBlocks[pos] >= TickRate)
            {
                // This branch is reached after TickRate increments. For a non-wooden button
                // (TickRate 2), the counter goes 0 to 1 to 2 over two ticks, and the third tick
                // clears bit 3 and stops tracking.
                _activatedBlocks.Remove(pos);
                blockData.Data = (byte) (blockData.Data & ~8);
            }
            else if (arrowCollision)
            {
                _activatedBlocks[pos]++;
            }

            // Writes and notifications happen only when the metadata differs from what was read,
            // so ticks that only advance the counter leave the map untouched.
            if (blockData.Metadata != oldData.Metadata)
            {
                _putBlockService.PutBlockData(blockData.Id, blockData.Data, pos);
                NotifyNeighbors(pos, blockData.Metadata);
            }
            
            return new List<Vector3i>{pos};
        }

        public override protocol.pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position,
            Vector3i direction)
        {
            var checkPos = position + direction;
            var checkDb = map.GetBlockData(checkPos);
            var checkBlock = map.GetBlock(checkDb.Id);
            // The drop is returned only when the block at position + direction, offset by its own
            // GetDirection for its metadata, lands back on this position.
            var attachedToCheck = checkPos + checkBlock.GetDirection(checkDb.Metadata) == position;
            
            var item = GetDropBlocks().FirstOrDefault();
            if (item == null)
            {
                SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ");
            }

            return attachedToCheck ? item : null;
        }

        public override void OnBlockActivated(IMap map, Vector3i position, byte metadata = 0)
        {
            // A button already tracked as pressed ignores activation. Otherwise this method only
            // notifies neighbours with the given metadata; it does not change block data itself.
            if (_activatedBlocks.ContainsKey(position))
            {
                return;
            }

            NotifyNeighbors(position, metadata);
        }

        public override void OnBreakBlock(Vector3i position, byte metadata = 0)
        {
            if (_activatedBlocks.ContainsKey(position))
            {
                NotifyNeighbors(position, metadata);
            }
        }
        
        private bool CheckCollideWithArrow(Vector3i position)
        {
            // Only wooden buttons react to arrows. The others return false without querying
            // entities.
            if (Block.Id != (int) BlockType.WoodenButton)
            {
                return false;
            }

            var metadata = _map.GetBlockData(position).Metadata;
            var boundingBox = Block.GetSelectedBoundingBox(position, metadata);
            // The selection box is expanded by 0.05 per axis before searching the physics
            // service's chunk list for ISingleplayerArrow entities.
            boundingBox.Expand(new Vector3(0.05f, 0.05f, 0.05f));
            var entitiesWithinAabb = _collisionEntityService.GetEntitiesWithinAABB(typeof(ISingleplayerArrow),
                boundingBox, _entityPhysicsService.EntityChunkList);
            return entitiesWithinAabb.Count > 0;
        }

        private void NotifyNeighbors(Vector3i position, byte metadata)
        {
            _putBlockService.NotifyNeighborsOfStateChange(position, true);
            // The second notification goes to the block lying in the button's facing direction,
            // taken from GetDirection with the given metadata.
            _putBlockService.NotifyNeighborsOfStateChange(position + Block.GetDirection(metadata), true);
        }
    }
}
