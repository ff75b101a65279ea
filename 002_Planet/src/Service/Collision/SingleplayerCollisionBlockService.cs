/*
 * Fires the block decorators' collision callbacks as entities enter and leave interactive blocks.
 * The constructor subscribes to the physics service's move and removal events; Initialize adds the
 * player's move and destroy events. On each move, the set of blocks the slightly widened box
 * touches now is compared with the set at the previous position. Newly touched blocks get an enter
 * callback (true). Left blocks get an exit callback (false) only when no other entity still covers
 * them. Removal or death treats every touched block as left. Release undoes all the subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Model.Map.Block.Material;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Survival;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;
using Vector3 = UnityEngine.Vector3;
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Extensions;

namespace Planet.Service.Collision
{
    public class SingleplayerCollisionBlockService : ISingleplayerCollisionBlockService
    {
        private readonly ISingleplayerCollisionEntityService _collisionEntityService;
        private readonly IBlockDecoratorSet _decoratorSet;
        private readonly IEntityInteractionService _entityInteractionService;
        private readonly IEntityPhysicsService _entityPhysicsService;

        /// <summary>
        /// Set only by Initialize with a non-null player; Release unsubscribes it only when set.
        /// </summary>
        private ISingleplayerPlayer _player;

        public SingleplayerCollisionBlockService(
            IEntityInteractionService entityInteractionService,
            IBlockDecoratorSet decoratorSet,
            IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntityService)
        {
            _entityInteractionService = entityInteractionService;
            _decoratorSet = decoratorSet;
            _entityPhysicsService = entityPhysicsService;

            _collisionEntityService = collisionEntityService;
            _entityPhysicsService.EntityTransformChanged += EntityPhysicsServiceOnEntityTransformChanged;
            _entityPhysicsService.EntityRemoved += EntityPhysicsServiceOnEntityRemoved;
        }

        public IList<IReleasable> Release()
        {
            _entityPhysicsService.EntityTransformChanged -= EntityPhysicsServiceOnEntityTransformChanged;
            _entityPhysicsService.EntityRemoved -= EntityPhysicsServiceOnEntityRemoved;
            if (_player != null)
            {
                _player.TransformChanged -= PlayerOnTransformChanged;
                _player.Destroy -= PlayerOnDestroy;
            }
            return null;
        }

        public void Initialize(ISingleplayerPlayer player)
        {
            // A null player is ignored, and any earlier player stays in place.
            if (player == null)
                return;

            _player = player;

            _player.TransformChanged += PlayerOnTransformChanged;
            _player.Destroy += PlayerOnDestroy;
        }

        private void EntityPhysicsServiceOnEntityRemoved(ISingleplayerEntity entity)
        {
            // Passing the current position as the previous one makes both block sets equal, so the
            // removal path turns every touched block into an exit.
            CheckCollideEntityWithBlocks(entity, entity.Position, true);
        }

        private void EntityPhysicsServiceOnEntityTransformChanged(ISingleplayerEntity entity,
            Vector3 prevPosition)
        {
            // An unchanged position skips both block queries.
            if (!entity.Position.EqualTo(prevPosition))
                CheckCollideEntityWithBlocks(entity, prevPosition);
        }

        private void PlayerOnDestroy(ISingleplayerEntity player, long attackerId)
        {
            CheckCollideEntityWithBlocks(player, player.Position, true);
        }

        private void PlayerOnTransformChanged(long id,
            Vector3 prevPosition,
            Vector3 currentPosition,
            float yaw,
            float pitch)
        {
            // Compares the player's own Position with prevPosition, not the currentPosition
            // argument.
            if (!_player.Position.EqualTo(prevPosition))
                CheckCollideEntityWithBlocks(_player, prevPosition);
        }

        /// <summary>
        /// For each block that is loaded, interactive and has a decorator, fires the enter
        /// callback, and the living-entity one as well when the entity is living.
        /// </summary>
        private void ActivateBlocks(ISingleplayerEntity entity, IEnumerable<Vector3i> blocks)
        {
            foreach (var blockPos in blocks)
            {
                var block = entity.Map.GetBlock(blockPos);
                if (block == null || !block.IsInteractive)
                    continue;

                var decorator = _decoratorSet[(int) block.Id];
                if (decorator == null)
                    continue;

                decorator.OnEntityCollidedWithBlock(blockPos, true);
                if (entity is ILivingEntity)
                    decorator.OnLivingEntityCollidedWithBlock(blockPos, true);
            }
        }

        private void CheckCollideEntityWithBlocks(ISingleplayerEntity entity,
            Vector3 prevPosition,
            bool isEntityBeingRemoved = false)
        {
            var currentBounds = entity.BoundingBox;
            // The box is widened slightly so that blocks the entity only touches also count.
            currentBounds.Expand(new Vector3(0.05f, 0.05f, 0.05f));

            var intersectedBlockPositionsNow = _entityInteractionService.GetBlocksWithinAABB(currentBounds);
            // The offset is previous minus current. An entity that moved from x = 10 to x = 11
            // gives -1 on x, which moves its current box back to where it was.
            var boundsDiff = prevPosition - entity.Position;
            var previousBounds = entity.BoundingBox.GetOffsetBoundingBox(boundsDiff);
            previousBounds.Expand(new Vector3(0.05f, 0.05f, 0.05f));

            var intersectedBlockPositionsBefore = _entityInteractionService.GetBlocksWithinAABB(previousBounds);

            // find new places where entity collided
            var collisionEnterBlockPositions =
                intersectedBlockPositionsNow.Except(intersectedBlockPositionsBefore).ToList();
            // find removed places where entity collided
            var collisionExitBlockPositions =
                intersectedBlockPositionsBefore.Except(intersectedBlockPositionsNow).ToList();

            // A removed entity gets no enter callbacks; only exits are sent.
            if (!isEntityBeingRemoved)
                ActivateBlocks(entity, collisionEnterBlockPositions);
            else
                collisionExitBlockPositions = collisionExitBlockPositions.Union(intersectedBlockPositionsNow).ToList();

            DeactivateBlocks(entity, collisionExitBlockPositions);
        }

        /// <summary>
        /// An exit callback fires only once the block's own selected box holds no entity at all.
        /// The living-entity exit needs, in addition, a living mover and no mob left in that box.
        /// </summary>
        private void DeactivateBlocks(
            ISingleplayerEntity entity,
            IEnumerable<Vector3i> blocks)
        {
            foreach (var blockPos in blocks)
            {
                var block = entity.Map.GetBlock(blockPos);
                var blockMetadata = entity.Map.GetBlockData(blockPos).Metadata;
                if (block == null || !block.IsInteractive)
                    continue;

                var decorator = _decoratorSet[(int) block.Id];
                if (decorator == null)
                    continue;

                // The test uses the block's selected box for its metadata, not the widened entity
                // box.
                var blockAabb = block.GetSelectedBoundingBox(blockPos, blockMetadata);
                if (!IsAnyEntityLeftOnBlock(typeof(Model.Entity.IEntity), blockAabb))
                    decorator.OnEntityCollidedWithBlock(blockPos, false);

                if (entity is ILivingEntity && !IsAnyEntityLeftOnBlock(typeof(IMob), blockAabb))
                    decorator.OnLivingEntityCollidedWithBlock(blockPos, false);
            }
        }

        private bool IsAnyEntityLeftOnBlock(System.Type entityType, UnityEngine.Bounds blockAabb)
        {
            return _collisionEntityService.IsAnyEntityWithinAABB(
                entityType,
                blockAabb,
                _entityPhysicsService.EntityChunkList);
        }
    }
}
