/*
 * Gives a mob a wander task with a chance to hide in the block beneath it. When the mob has no
 * attack target and no path, one check in ten reads the block directly below. If that block has id
 * 1 with metadata 0, or id 4, or id 98, the mob commits to hiding. ShouldExecute records this
 * choice in _isHide and StartExecuting acts on it: a hide replaces that block with block id 97 and
 * removes the mob from physics, while any other start falls back to normal wandering.
 */
using System.Collections.Generic;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Map;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIHideInStone :
        // Container
        EntityAIWander, IEntityAIHideInStone
    {
        // Dependencies
        private readonly IBlocksProcessService _blockProcessService;
        private readonly IEntityPhysicsService _entityPhysicsService;

        // Data
        private bool _isHide;

        /// <summary>
        /// Maps the id of the block under the mob to the metadata written with block 97; for
        /// example, id 4 gives metadata 0x1. The keys match the ids accepted by the checks in
        /// ShouldExecute and StartExecuting, so an id added to those checks must also be added
        /// here, or the lookup throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<byte, byte> _keyTextureMonsterEggBlock = new Dictionary<byte, byte>
        {
            {1, 0x0},
            {4, 0x1},
            {98, 0x2}
        };

        public EntityAIHideInStone(IRandomPositionGenerator randomPositionGenerator,
            IBlocksProcessService blockProcessService,
            IEntityPhysicsService entityPhysicsService) : base(randomPositionGenerator)
        {
            _blockProcessService = blockProcessService;
            _entityPhysicsService = entityPhysicsService;
        }

        public override bool ContinueExecuting()
        {
            // A hide completes inside StartExecuting, so a true _isHide ends the task at once;
            // otherwise the wander base decides.
            return !_isHide && base.ContinueExecuting();
        }

        public override bool ShouldExecute()
        {
            if (Mob.AttackTarget != null) return false;

            if (!Mob.PathNavigate.NoPath()) return false;

            // One in ten there is a chance to dig
            if (Random.Range(0, 10) == 0)
            {
                Vector3i positionOnBlockBelow = new Vector3i(Mob.Position3I.X, Mob.Position3I.Y - 1,
                    Mob.Position3I.Z);
                BlockData blockDataUnderMonster = Mob.Map.GetBlockData(positionOnBlockBelow);
                if (blockDataUnderMonster.Id == 1 && blockDataUnderMonster.Metadata == 0x0 ||
                    blockDataUnderMonster.Id == 4 ||
                    blockDataUnderMonster.Id == 98)
                {
                    _isHide = true;
                    return true;
                }
            }

            // Cleared on every other path so that a hide chosen by an earlier roll cannot make a
            // later StartExecuting dig.
            _isHide = false;
            return base.ShouldExecute();
        }

        public override void StartExecuting()
        {
            // If not hide
            if (!_isHide)
            {
                base.StartExecuting();
                return;
            }

            Vector3i positionOnBlockBelow = new Vector3i(Mob.Position3I.X, Mob.Position3I.Y - 1,
                Mob.Position3I.Z);
            BlockData blockDataUnderMonster = Mob.Map.GetBlockData(positionOnBlockBelow);
            // The block is read again because it may have changed since ShouldExecute; if it no
            // longer matches, nothing happens and the mob stays in the world.
            if (blockDataUnderMonster.Id == 1 && blockDataUnderMonster.Metadata == 0x0 ||
                blockDataUnderMonster.Id == 4 ||
                blockDataUnderMonster.Id == 98)
            {
                _blockProcessService.PutBlockData(97,
                    _keyTextureMonsterEggBlock[blockDataUnderMonster.Id],
                    positionOnBlockBelow, true, true);
                _entityPhysicsService.RemoveEntity(Mob.Id, true);
            }
        }
    }
}
