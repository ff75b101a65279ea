/*
 * Turns nearby blocks of id 97 into silverfish after a delay. SetSummonDelay arms a 20-tick
 * countdown, and ShouldExecute holds while it runs. When UpdateTask brings the countdown to zero,
 * the mob searches outward from itself, removing each matching block and spawning a silverfish in
 * its place. The task ends after one search and can then be armed again.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Map;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAISummonSilverfish : EntityAIBase, IEntityAISummonSilverfish
    {
        private const int DelayBetweenTrySummonInTick = 20;
        private readonly IBlocksProcessService _blockProcessService;
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly ISingleplayerEntityFactory _singleplayerEntityFactory;
        private int _count;
        private bool _isSurvival;

        public EntityAISummonSilverfish(IBlocksProcessService blockProcessService,
            ISingleplayerEntityFactory singleplayerEntityFactory, IEntityPhysicsService entityPhysicsService)
        {
            _blockProcessService = blockProcessService;
            _singleplayerEntityFactory = singleplayerEntityFactory;
            _entityPhysicsService = entityPhysicsService;
        }

        public override bool ShouldExecute()
        {
            return _count > 0;
        }

        public override void UpdateTask()
        {
            _count--;

            if (_count > 0) return;

            Vector3i mobPosition = Mob.Position3I;

            // Each offset runs 0, 1, -1, 2, -2 and so on until it leaves its range. So y covers -5
            // to 5 and x and z -10 to 10, nearest first, for up to 11 * 21 * 21 = 4851 checks.
            for (var yOffset = 0; yOffset <= 5 && yOffset >= -5; yOffset = yOffset <= 0 ? 1 - yOffset : 0 - yOffset)
            for (var xOffset = 0; xOffset <= 10 && xOffset >= -10; xOffset = xOffset <= 0 ? 1 - xOffset : 0 - xOffset)
            for (var zOffset = 0; zOffset <= 10 && zOffset >= -10; zOffset = zOffset <= 0 ? 1 - zOffset : 0 - zOffset)
            {
                Vector3i currentPosition = mobPosition + new Vector3i(xOffset, yOffset, zOffset);
                if (Mob.Map.GetBlockData(currentPosition).Id == 97)
                {
                    _blockProcessService.RemoveBlockData(currentPosition, false, true);
                    SpawnEntity(pMapEntityType.SILVERFISH, currentPosition);
                    // After each spawn there is a one-in-two chance to stop, so the number of
                    // silverfish varies.
                    if (Random.Range(0, 2) == 1)
                        return;
                }
            }
        }

        public IEntityAIBase Initialize(IMob mob, bool isSurvival)
        {
            _isSurvival = isSurvival;
            return base.Initialize(mob);
        }

        public void SetSummonDelay()
        {
            // A countdown that is already running is not restarted by repeated calls.
            if (_count == 0) _count = DelayBetweenTrySummonInTick;
        }

        private void SpawnEntity(pMapEntityType entityType, Vector3i position)
        {
            var mob = (IMob) _singleplayerEntityFactory.CreateEntity(entityType);
            // The mob is placed at the block's integer coordinates and gets a new id and a random
            // facing before the physics service receives it.
            var pos = new Vector3(position.X, position.Y, position.Z);
            mob.SetPositionAndBounds(pos);
            mob.Initialize(MapEntityIdGenerator.NextId, pos, MathU.RandomAngle(), entityType, _isSurvival);

            _entityPhysicsService.AddEntity(mob);
        }
    }
}
