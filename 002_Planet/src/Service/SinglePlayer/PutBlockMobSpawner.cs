/*
 * Spawns mobs when blocks form a pattern. TryToSpawn asks every pattern checker about a world
 * position. Each checker that matches supplies a mob type, the blocks to clear and a spawn point.
 * CreateEntity removes those blocks quietly, builds and initializes the mob, then registers it
 * with physics. Release hands the checkers back so they can be released in turn.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Map;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.SinglePlayer.MobPatternChecker;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.SinglePlayer
{
    public class PutBlockMobSpawner : IPutBlockMobSpawner, IReleasable
    {
        private readonly IBlocksProcessService _blocksProcessService;
        private readonly ISingleplayerEntityFactory _singleplayerEntityFactory;
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IMobPatternChecker[] _mobPatternCheckers;

        public PutBlockMobSpawner(IBlocksProcessService blocksProcessService,
                                  ISingleplayerEntityFactory singleplayerEntityFactory,
                                  IEntityPhysicsService entityPhysicsService, 
                                  List<IMobPatternChecker> mobPatternCheckers)
        {
            _blocksProcessService = blocksProcessService;
            _singleplayerEntityFactory = singleplayerEntityFactory;
            _entityPhysicsService = entityPhysicsService;
            // ToArray takes a snapshot, so later changes to the injected list are not seen by
            // TryToSpawn or Release.
            _mobPatternCheckers = mobPatternCheckers.ToArray();
        }

        public void TryToSpawn(Vector3i worldPosition)
        {
            // Checkers are not exclusive: if two match the same position, both spawn. Each
            // checker's BlocksForRemove and MobSpawnPosition are read only after its Check
            // returned true.
            foreach(var checker in _mobPatternCheckers)
            {
                if(checker.Check(worldPosition))
                {
                    CreateEntity(checker.MapEntityType, checker.BlocksForRemove, checker.MobSpawnPosition);            
                }
            }
        }

        public IList<IReleasable> Release()
        {
            var releasables = new List<IReleasable>();
            for(int i = 0; i < _mobPatternCheckers.Length; i++)
            {
                releasables.Add(_mobPatternCheckers[i]);
            }
            return releasables;
        }

        private void CreateEntity(protocol.pMapEntityType type,List<Vector3i> blocksToRemove, Vector3 spawnPosition)
        {
            foreach(var block in blocksToRemove)
            {
                // No event and no neighbour notification are raised for the removed pattern
                // blocks.
                _blocksProcessService.RemoveBlockData(block, sendEvent: false, notifyNeighbour: false);
            }
            // The cast requires the factory to return an IMob for every type a checker reports.
            var mob = (IMob)_singleplayerEntityFactory.CreateEntity(type);
            // Each mob gets the next id from MapEntityIdGenerator and a random facing angle.
            mob.Initialize(MapEntityIdGenerator.NextId, spawnPosition, UnityEngine.MathU.RandomAngle(), type, true);
            _entityPhysicsService.AddEntity(mob);
        }
    }
}
