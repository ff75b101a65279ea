/*
 * Manages sleeping in a bed for the survival player. Clicking a bed checks for visible hostile
 * mobs and for sleeping time, then stores the bed as the spawn point, pauses time and fades the
 * screen; the fade callback skips time forward and restores control. Breaking a bed clears the
 * stored spawn, and GetCorrectedSpawnPosition turns the stored position into a free cell beside
 * the bed. Initialize must supply the player before any handler or GetCorrectedSpawnPosition runs,
 * since all of them use it.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Game.HUD.Notifications;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Data;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Service.UserInput;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public class BedService : IBedService, IReleasable
    {
        private readonly BedBlock _bedBlock;

        private readonly ISingleplayerCollisionEntityService _collisionEntityService;

        private readonly IEntityPhysicsService _entityPhysicsService;

        private readonly IMap _map;

        private readonly INotificationsController _notificationsController;

        private readonly IScreenFader _screenFader;

        private readonly IToolsService _toolsService;

        private readonly IUserInputService _userInputService;

        private ISurvivalSingleplayerPlayer _singleplayerPlayer;

        public BedService(IBlockSet blockSet, IMap map, IEntityPhysicsService entityPhysicsService, IToolsService toolsService,
                          IScreenFader screenFader, IUserInputService userInputService, INotificationsController notificationsController,
                          ISingleplayerCollisionEntityService collisionEntityService)
        {
            _map = map;
            _entityPhysicsService = entityPhysicsService;
            _toolsService = toolsService;
            _screenFader = screenFader;
            _userInputService = userInputService;
            _notificationsController = notificationsController;
            _collisionEntityService = collisionEntityService;

            // Entry 26 of the block set is taken as the bed; if it is not a BedBlock, the
            // constructor subscribes to nothing.
            _bedBlock = blockSet[26] as BedBlock;

            if (_bedBlock == null)
            {
                return;
            }

            _bedBlock.OnBlockClicked += BlockClickedHandler;
            _bedBlock.OnBroken += BlockBrokenHandler;
        }

        public Vector3 GetCorrectedSpawnPosition()
        {
            // Expects SpawnPosition to hold a value. It is rounded to the nearest cell, and the
            // cells around it become candidates.
            Vector3i bedPosition = Vector3i.Round(_singleplayerPlayer.SpawnPosition.Value);
            var blocks = new HashSet<Vector3i>();
            AddNeighbourBlocks(blocks, bedPosition);
            BlockData blockData = _map.GetBlockData(bedPosition);

            // When that cell still holds id 26, the bed's second half is found from its data and
            // its neighbours are added too; the set drops cells both halves share. From here on,
            // bedPosition is the second half, so distances below are measured from it.
            if (blockData.Id == 26)
            {
                bedPosition += Vector3i.Round(_bedBlock.GetSecondBlockDirection(blockData.Data));
                AddNeighbourBlocks(blocks, bedPosition);
            }

            Vector3i? nearestPosition = null;
            foreach (Vector3i tempBedPosition in blocks)
            {
                Bounds playerBounds = _singleplayerPlayer.BoundingBox.TranslateEntityBB(tempBedPosition);

                // Only cells whose placed player bounds do not collide with blocks are candidates;
                // when none pass, it falls back to the player's own correction of the stored
                // spawn.
                if (!_map.CollidedWithBlocks(playerBounds))
                {
                    // Only vertical distance to bedPosition counts, and the strict comparison
                    // keeps the first candidate the set yields on a tie. For example, with
                    // bedPosition.Y 64, a free cell at Y 64 beats cells at 63 and 65, and between
                    // 63 and 65 whichever came first stays.
                    if (nearestPosition == null ||
                        MathU.Abs(tempBedPosition.Y - bedPosition.Y) < MathU.Abs(nearestPosition.Value.Y - bedPosition.Y))
                    {
                        nearestPosition = tempBedPosition;
                    }
                }
            }

            if (nearestPosition == null)
            {
                return _singleplayerPlayer.GetCorrectedPosition(_singleplayerPlayer.SpawnPosition.Value);
            }

            return nearestPosition.Value;
        }

        public void Initialize(ISurvivalSingleplayerPlayer singleplayerPlayer)
        {
            _singleplayerPlayer = singleplayerPlayer;
        }

        public IList<IReleasable> Release()
        {
            _bedBlock.OnBlockClicked -= BlockClickedHandler;
            _bedBlock.OnBroken -= BlockBrokenHandler;

            return new List<IReleasable>();
        }

        private void BlockBrokenHandler()
        {
            // The handler receives no position, so breaking any bed block clears the spawn point.
            _singleplayerPlayer.SpawnPosition = null;
        }

        private void BlockClickedHandler(Vector3i bedPosition)
        {
            // The monster check runs before the time check, so a player near visible mobs gets
            // that message at any hour.
            if (IsEnemyNearby(bedPosition))
            {
                _notificationsController.ShowTopLabelMessage(LangResources.Messages.YouCantSleepMonstersNearby, true, true);
                return;
            }

            if (!_toolsService.TimeController.IsSleepingTime)
            {
                _notificationsController.ShowTopLabelMessage(LangResources.Messages.YouCanOnlySleepAtNight, true, true);
                return;
            }

            // Input is disabled and time paused before the fade, and OnFadeIn undoes both. The bed
            // becomes the spawn point only after both checks pass.
            _userInputService.Disable();
            _toolsService.TimeController.SetPaused(true);

            _singleplayerPlayer.SpawnPosition = bedPosition;

            // OnFadeIn is passed as the callback of this fade.
            _screenFader.Show(true, 3, OnFadeIn);
        }

        private void AddNeighbourBlocks(HashSet<Vector3i> hashSet, Vector3i position)
        {
            for (int i = 0; i < Vector3i.Directions.Length; i++)
            {
                hashSet.Add(position + Vector3i.Directions[i]);
            }
        }

        private bool IsBlockFree(Vector3i position)
        {
            Block block = _map.GetBlock(position);
            return block == null || !block.IsSolid;
        }

        private bool IsEnemyNearby(Vector3i bedPosition)
        {
            // The search box is the bed's selection box grown by (16, 10, 16) through its Expand.
            var metaData = _map.GetBlockData(bedPosition).Metadata;
            var aabb = _bedBlock.GetSelectedBoundingBox(bedPosition, metaData);

            aabb.Expand(new Vector3(16, 10, 16));

            // Entities of type AggresiveMob in that box count only if they are a Mob, alive, and
            // able to see the player; the first one found returns true.
            List<IEntity> aggresiveMobs = _collisionEntityService.GetEntitiesWithinAABB(typeof (AggresiveMob),
                                                                                        aabb, _entityPhysicsService.EntityChunkList);
            for (int i = 0; i < aggresiveMobs.Count; i++)
            {
                var aggresiveMob = aggresiveMobs[i] as Mob;
                if (aggresiveMob != null && aggresiveMob.IsAlive && aggresiveMob.EntitySenses.CanSee(_singleplayerPlayer, true))
                {
                    return true;
                }
            }
            return false;
        }

        private void OnFadeIn()
        {
            // The skip brings DayTicks to 23458; for example, DayTicks 18000 gives 5458 added
            // ticks.
            long ticksForNightToEnd = 23458 - _toolsService.TimeController.DayTicks;

            ((IChangeTime)_toolsService.TimeController).AddTicks(ticksForNightToEnd);

            // Control and time resume, and the screen fades back with 0.5 and no callback.
            _userInputService.Enable();
            _toolsService.TimeController.SetPaused(false);

            _screenFader.Show(false, 0.5f, null);
        }
    }
}
