/*
 * Turns touches on the screen into block actions for the local player: building or using the held
 * item, timed digging, eating, throwing, hook casts and charged bow or potion use. Each action
 * casts a ray from the finger through the player controller and resolves the hit cell with the
 * ray-box collision service. It then checks distance, map edit permission, neighbour chunk
 * readiness and chunk rent state, changes the map through block and item methods, and reports the
 * outcome as a ProcessBlockResult. Digging keeps state: DigStart records the break time and the
 * start cell, and TryRemoveBlock removes the block only once enough time has passed and the ray
 * still hits that cell. Release unhooks the player events and returns the view and SFX controller
 * so they can be released in turn.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Controller.SFX;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Enums.View;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Data;
using Planet.Model.Map.Block.Material;
using Planet.Model.Map.Item.Data;
using Planet.Service.Friendship;
using Planet.Service.Map;
using Planet.Service.Network;
using Planet.Service.Tools;
using Planet.Service.UserInput;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Game;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game
{
    public class BlockInteractionController : IBlockInteractionController, IReleasable
    {
        /// <summary>
        /// Ids compared with the held item or with the hit block's id. The checks below only match
        /// when these equal the ids used by the block set and the item data.
        /// </summary>
        private const short EmptyBucketId = 325;
        /// <summary>
        /// Minimum gap in seconds between throws, compared with Time.time differences in
        /// TryToThrowItem. For example, a throw at 10.0 blocks any further throw until Time.time
        /// reaches 11.0.
        /// </summary>
        private const int FrequencyThrowingItems = 1;
        private const short LilyPadId = 111;
        private const short WaterBucketId = 326;
        private const short LavaBucketId = 327;
        private const short BowItemId = 261;
        private const short PotionItemId = 471;
        private const short DyeItemId = 351;
        /// <summary>
        /// Item damage value of the dye item that ShouldShiftHitPositionDownForReplacableBlock
        /// treats as bone meal.
        /// </summary>
        private const short BoneMealMetadata = 15;
        private const short FireBlockId = 51;
        private const short TallGrassId = 31;
        private const short SignPostId = 63;
        private const short WallSignId = 68;
        private const short TvBlockId = 200;
        /// <summary>
        /// Like TvBlockId, this id skips the rent and neighbour chunk checks in TryRemoveBlock and
        /// returns Success early in GetChunkRentStatus.
        /// </summary>
        private const short RentExemptBlockId = 240;
        /// <summary>
        /// The only non-block item that Build answers with HomePoint inside a spawn chunk.
        /// </summary>
        private const short HomePointItemId = 6000;

        private readonly IAudioController _audioController;
        private readonly IBlockDataFactory _blockDataFactory;
        private readonly IBlockSet _blockSet;
        private readonly IBlockSfxController _blockSfxController;
        private readonly IBlocksProcessService _blocksProcessService;
        private readonly IFriendshipService _friendshipService;
        /// <summary>
        /// Squared once in the constructor so CheckInteractionDistance can compare squared
        /// distances without a square root; an InteractionDistance of 5 gives 25.
        /// </summary>
        private readonly float _interactionSquareDistance;
        private readonly IMap _map;
        private readonly IPlayerController _playerController;
        private readonly IRayBoxCollisionService _rayBoxCollisionService;
        private readonly IThreadController _threadController;
        private readonly IBlockInteractionView _view;

        /// <summary>
        /// Moves a cell's integer corner to its centre before the distance check.
        /// </summary>
        private readonly Vector3 _blockOffset = Vector3.one * 0.5f;
        /// <summary>
        /// Captured at construction from the screen size; GetAimingDirection casts its ray from
        /// this point.
        /// </summary>
        private readonly Vector2 _centerOfScreen = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        /// <summary>
        /// Seconds needed to break the current block. DigStart sets it and DigStop resets it to 0;
        /// TryRemoveBlock refuses to act while it is zero or below.
        /// </summary>
        private float _breakTime;
        /// <summary>
        /// Current and previous highlighted cell; HighlightBlock compares them to decide the value
        /// passed to Selected.
        /// </summary>
        private Vector3i _currentBlockPosition;
        /// <summary>
        /// Cell where the last accepted dig began. TryRemoveBlock only removes a block if the ray
        /// still hits this cell.
        /// </summary>
        private Vector3i? _digStartedBlockPosition;
        /// <summary>
        /// Duration of the current eating action. EatingStart sets it, EatingStop clears it, and
        /// while it is above zero HighlightBlock raises no Selected event.
        /// </summary>
        private float _eatTime;
        private IEnvironmentController _environmentController;
        private Vector3i _lastBlockPosition;
        /// <summary>
        /// Not readonly because Release sets it to null.
        /// </summary>
        private IProcessActionService _processActionService;
        /// <summary>
        /// Time.time of the last throw, used by the throttle in TryToThrowItem.
        /// </summary>
        private float _timeToThrownItem;

        public BlockInteractionController(IBlockInteractionView view, IMap map, IPlayerController playerController,
            IRayBoxCollisionService rayBoxCollisionService, IBlocksProcessService blocksProcessService,
            IBlockSet blockSet, IBlockDataFactory blockDataFactory, IProcessActionService processActionService,
            IBlockSfxController blockSfxController, IThreadController threadController,
            IEnvironmentController environmentController, IAudioController audioController, IToolsService toolsService,
            IFriendshipService friendshipService)
        {
            _environmentController = environmentController;
            _audioController = audioController;
            _blockDataFactory = blockDataFactory;
            _processActionService = processActionService;
            _threadController = threadController;
            _blockSet = blockSet;
            _blocksProcessService = blocksProcessService;
            _view = view;
            _map = map;
            _playerController = playerController;
            _rayBoxCollisionService = rayBoxCollisionService;
            _blockSfxController = blockSfxController;
            // Squared value of the configured interaction distance; see
            // _interactionSquareDistance.
            _interactionSquareDistance = toolsService.SetupProtocolSettings.InteractionDistance *
                                         toolsService.SetupProtocolSettings.InteractionDistance;
            _friendshipService = friendshipService;

            // Release removes these same three handlers, plus OnCastHook.
            _playerController.HitTargetBlock += PlayerControllerOnHitTargetBlock;
            _playerController.HealthChanged += PlayerControllerOnHealthChanged;
            _playerController.RangeWeaponCharged += PlayerControllerOnRangeWeaponCharged;
        }

        /// <summary>
        /// Carries the id of the removed block, raised only after a breakable block was actually
        /// broken.
        /// </summary>
        public event Action<byte> BlockDestroyed;
        public event Action<IChunk> BuiltOnChunk;
        /// <summary>
        /// Carries Time.time at the moment a dig or an eat completes.
        /// </summary>
        public event Action<float> DigFinished;
        public event Action<IChunk, byte> DigStarted;

        public event Action<Model.Map.Block.Block, Vector3i> OpenEntity;
        public event Action<bool> Selected;
        /// <summary>
        /// Tries first to activate or open the block under the finger; only if that does nothing
        /// and an item is held does it place or use the item. After a successful activation the
        /// call returns Failed, so the same tap never also uses the item. renterId is filled only
        /// when the result is RentedChunk.
        /// </summary>
        public ProcessBlockResult Build(Vector2 fingerPosition, out long? renterId)
        {
            renterId = null;
            var worldRay = _playerController.ScreenPointToRay(fingerPosition);
            var interactionLength = _playerController.InteractionLength;

            // The build animation starts before any check, so it also plays when the result is a
            // failure.
            _playerController.BuildAnimation(true);

            if (PerformActionOnBlock(worldRay, interactionLength))
                return ProcessBlockResult.Failed;

            IChunk chunk = null;
            if (!_playerController.CurrentItem.IsEmpty)
            {
                // Map edit permission is only checked when an item is held; with an empty hand the
                // method ends with Success.
                var mapEditPermission =
                    _map.GetMapEditPermission(_playerController.Id,
                        _friendshipService.GetFriendshipStatus(_map.RoomOwnerId));
                if (mapEditPermission != ProcessBlockResult.Success)
                {
                    return mapEditPermission;
                }

                var isWater = _playerController.IsHolding(EmptyBucketId) ||
                              _playerController.IsHolding(LilyPadId);
                // Both casts use the same ray. The cast with false gives blockCoord, the cell the
                // item goes into. The cast with true gives blockCoordEx, the cell that was hit and
                // whose block is read below.
                var blockCoordUnderCrosshair = _rayBoxCollisionService.Raycast(false, worldRay, interactionLength,
                    isWater, null);
                var blockCoordUnderCrosshairEx = _rayBoxCollisionService.Raycast(true, worldRay, interactionLength,
                    isWater, null);
                // Both casts must hit something, or nothing is placed.
                if (blockCoordUnderCrosshair == null || blockCoordUnderCrosshairEx == null)
                    return ProcessBlockResult.Failed;

                var blockCoord = blockCoordUnderCrosshair.Value;
                var blockCoordEx = blockCoordUnderCrosshairEx.Value;

                var hitBlockData = _map.GetBlockData(blockCoordEx);
                var hitBlock = _map.GetBlock(hitBlockData.Id);

                if (hitBlock == null)
                {
                    return ProcessBlockResult.Failed;
                }

                var selectedBoundingBox = hitBlock.GetSelectedBoundingBox(blockCoordEx, hitBlockData.Metadata);
                // A zero-size selection box skips the CanInteractWithBlock test, so blocks without
                // a selection box never stop placement here.
                if (selectedBoundingBox.size != Vector3.zero && !_playerController.CanInteractWithBlock(selectedBoundingBox))
                {
                    return ProcessBlockResult.Failed;
                }

                var blockSide = _rayBoxCollisionService.GetBlockSide(worldRay, interactionLength);

                // When the hit block may be overwritten, the item goes into the hit cell itself,
                // and the cell below becomes the support with its top face as the used side. For
                // example, a hit on a replaceable block at (4,10,7) gives target (4,10,7), support
                // (4,9,7) and side Top.
                if (ShouldShiftHitPositionDownForReplacableBlock(hitBlock, hitBlockData))
                {
                    blockCoord = blockCoordEx;
                    blockCoordEx = blockCoordEx + Vector3i.Down;
                    blockSide = CardinalDirections.Top;
                }

                // The target cell must lie below the chunk height and within reach; distance is
                // measured to the target cell, not to the hit cell.
                if (blockCoord.Y >= Chunk.SIZE_Y || !CheckInteractionDistance(blockCoord))
                {
                    return ProcessBlockResult.Failed;
                }

                chunk = _map.GetChunk(Chunk.ToChunkPosition(blockCoord));

                // A non-null state means a neighbour chunk is not loaded or the target lies on the
                // map border, and that result is returned as-is.
                var chunkState = CheckNeighborChunkState(chunk.Position);
                if (chunkState.HasValue)
                    return chunkState.Value;

                // Nothing is ever placed in a spawn chunk. Blocks give SpawnZone, the home point
                // item gives HomePoint, and anything else gives Failed.
                if (chunk.IsSpawnChunk)
                {
                    if (_playerController.CurrentItem.Item.IsBlock)
                        return ProcessBlockResult.SpawnZone;

                    return _playerController.CurrentItem.Item.Id == HomePointItemId
                        ? ProcessBlockResult.HomePoint
                        : ProcessBlockResult.Failed;
                }

                // In another player's chunk, building is allowed only with approved friendship and
                // the renter's permission to edit chunks. Otherwise the renter id is passed out so
                // the caller can name them.
                if (chunk.RentStatus == ChunkRentStatus.RentedByOtherPlayer)
                {
                    if (_friendshipService.GetFriendshipStatus(chunk.RenterId) !=
                        FriendshipStatus.Approved ||
                        !_friendshipService.AllUsers[chunk.RenterId].AllowsChunksEdit)
                    {
                        renterId = chunk.RenterId;
                        return ProcessBlockResult.RentedChunk;
                    }
                }

                // Looks up the block for the item's BlockId; for items without a block this may be
                // null, which is why item is null-checked before the sign test.
                var item = _blockSet[_playerController.CurrentItem.Item.BlockId];
                // UseItem performs the actual placement or item use; a false result ends with
                // Failed and plays no sound.
                if (_playerController.CurrentItem.UseItem(item, blockSide, blockCoordEx, blockCoord, _map, _blockDataFactory,
                        _playerController, _blocksProcessService, _blockSet))
                {
                    _blockSfxController.DisplayItemUsageEffect(_playerController.CurrentItem, Vector3i.Map2UnityPosition(blockCoordEx));
                    // A newly placed sign post or wall sign raises OpenEntity at the target cell.
                    if (item != null &&
                        (item.Id == SignPostId || item.Id == WallSignId))
                    {
                        OnOpenEntity(item, blockCoord);
                    }
                }
                else
                    return ProcessBlockResult.Failed;

                PlayPutBlockSound(hitBlock);
                // Own and bonus chunks return SuccessInMyChunk here, before BuiltOnChunk, so that
                // event is raised only for Success results.
                if (chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer || chunk.RentStatus == ChunkRentStatus.BonusChunk)
                {
                    return ProcessBlockResult.SuccessInMyChunk;
                }
            }

            // chunk stays null when no item is held, so an empty-hand tap returns Success without
            // raising BuiltOnChunk.
            if (chunk != null)
            {
                OnBuiltOnChunk(chunk);
            }
            return ProcessBlockResult.Success;
        }

        public void DigStart(Vector2 fingerPosition)
        {
            // Dead players cannot start digging.
            if (!_playerController.IsAlive)
                return;

            var worldRay = _playerController.ScreenPointToRay(fingerPosition);
            var interactionLength = _playerController.InteractionLength;

            // The dig effect starts before any validation; DigStop ends it.
            _blockSfxController.DigStart(worldRay);

            var blockUnderCrosshair =
                _rayBoxCollisionService.Raycast(true, worldRay, interactionLength, false);

            if (blockUnderCrosshair == null || !CheckInteractionDistance(blockUnderCrosshair.Value))
            {
                _view.HideBlockHighlighting();
                return;
            }

            var highlightedBlock = _map.GetBlockData(blockUnderCrosshair.Value.X, blockUnderCrosshair.Value.Y, blockUnderCrosshair.Value.Z);
            var block = _map.GetBlock(highlightedBlock.Id);

            // Unbreakable blocks, or ids without a block, cancel the dig and clear the highlight.
            if (block == null || !block.IsBlockBreakable)
            {
                _view.HideBlockHighlighting();
                return;
            }

            var selectedBoundingBox = block.GetSelectedBoundingBox(blockUnderCrosshair.Value, highlightedBlock.Metadata);

            if (!_playerController.CanInteractWithBlock(selectedBoundingBox))
            {
                _view.HideBlockHighlighting();
                return;
            }

            // Non-stub blocks get a fresh dig time from the held tool.
            if (!highlightedBlock.IsStub)
            {
                _breakTime = _playerController.GetCurrentToolDigTime(_blockSet[highlightedBlock.Id]);
                SLogger.Log(SLogger.LogComponents.Blocks, () => "Dig block: " + highlightedBlock.Id + " DigTime: " + _breakTime);

                var chunk = _map.GetChunk(Chunk.ToChunkPosition(blockUnderCrosshair.Value));
                // In the player's own or bonus chunk with rent time left, digging takes a third of
                // the time, so 3.0 seconds becomes 1.0.
                if (chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer || chunk.RentStatus == ChunkRentStatus.BonusChunk)
                {
                    if (chunk.RentLeftTime > 0)
                    {
                        _breakTime /= 3;
                    }
                }

            }

            // A negative dig time is logged and reported, and the dig is abandoned before any
            // action is sent.
            if (_breakTime < 0f)
            {
                SLogger.LogError("Negative dig time: " + _breakTime + " dig block: " + highlightedBlock.Id);
                ProblemReportSender.SendReportAProblem("Negative dig time");
                _view.HideBlockHighlighting();
                return;
            }

            // Only after every check passes are the hand action, the player animation and
            // DigStarted sent. The start cell is then recorded for TryRemoveBlock, and the
            // highlight shows the break time.
            _processActionService.HandAction(ActionType.HoldStart);

            _playerController.DigStart(false);

            OnDigStarted(_map.GetChunk(Chunk.ToChunkPosition(blockUnderCrosshair.Value)), highlightedBlock.Id);

            _digStartedBlockPosition = blockUnderCrosshair;

            _view.HighlightBlock(blockUnderCrosshair.Value, _breakTime, true);
        }

        public void DigStop()
        {
            // The reset is queued on the main thread with critical priority, so it runs after this
            // call returns. Until it runs, _breakTime keeps its value. Afterwards TryRemoveBlock
            // fails until a new DigStart.
            _threadController.AddTask(() =>
            {
                _blockSfxController.DigStop();
                _breakTime = 0;
                _view.HideBlockHighlighting();
                _playerController.DigStop();
            }, Priority.MainThread, TaskType.Critical);
        }

        public void EatingStart(float eatTime)
        {
            // Ignored while dead or already eating, so a second call does not restart the eating
            // timer.
            if (!_playerController.IsAlive || _playerController.IsEating)
                return;

            _eatTime = eatTime;
            _playerController.EatingStart();
            _processActionService.HandAction(ActionType.Eat);
        }

        public void EatingStop()
        {
            if (!_playerController.IsEating)
                return;

            // _eatTime is cleared at once, while the player's own stop is queued on the main
            // thread.
            _eatTime = 0f;
            _threadController.AddTaskToMainThread(_playerController.EatingStop);
        }

        /// <summary>
        /// Reports whether the block under the finger may be dug, without changing anything;
        /// renterId is filled only for RentedChunk.
        /// </summary>
        public ProcessBlockResult GetChunkRentStatus(Vector2 fingerPosition, out long? renterId)
        {
            renterId = null;
            var worldRay = _playerController.ScreenPointToRay(fingerPosition);
            var interactionLength = _playerController.InteractionLength;

            var blockUnderCrosshair = _rayBoxCollisionService.Raycast(true, worldRay, interactionLength);

            if (blockUnderCrosshair == null || !CheckInteractionDistance(blockUnderCrosshair.Value))
                return ProcessBlockResult.Failed;

            // Block under crosshair
            var blockData = _map.GetBlockData(blockUnderCrosshair.Value);
            // TV and rent-exempt blocks succeed before any permission or rent check.
            if(blockData.Id == TvBlockId || blockData.Id == RentExemptBlockId)
                return ProcessBlockResult.Success;

            // A result other than Success from the map, such as a denied room edit, is returned
            // unchanged.
            var mapEditPermission = _map.GetMapEditPermission(_playerController.Id, 
                _friendshipService.GetFriendshipStatus(_map.RoomOwnerId));
            if (mapEditPermission != ProcessBlockResult.Success)
                return mapEditPermission;
            
            var chunk = _map.GetChunk(Chunk.ToChunkPosition(blockUnderCrosshair.Value));

            // Unlike Build, an other player's chunk only needs the renter to be known and to allow
            // chunk edits; friendship approval is not tested. Spawn zones are refused, own and
            // bonus chunks give SuccessInMyChunk, and every other status gives Success.
            switch (chunk.RentStatus)
            {
                case ChunkRentStatus.RentedByOtherPlayer:
                    if (_friendshipService.AllUsers.ContainsKey(chunk.RenterId) && _friendshipService.AllUsers[chunk.RenterId].AllowsChunksEdit)
                    {
                        return ProcessBlockResult.Success;
                    }
                    renterId = chunk.RenterId;
                    return ProcessBlockResult.RentedChunk;
                case ChunkRentStatus.SpawnZone:
                    return ProcessBlockResult.SpawnZone;
                case ChunkRentStatus.RentedByCurrentPlayer:
                case ChunkRentStatus.BonusChunk:
                    return ProcessBlockResult.SuccessInMyChunk;
                default:
                    return ProcessBlockResult.Success;
            }
        }

        /// <summary>
        /// Updates the highlight under the finger and raises Selected with true when the selection
        /// changed or was lost. Hitting cell A after B passes true; hitting A again passes false
        /// because last and current are then both A. A miss passes true.
        /// </summary>
        public void HighlightBlock(bool state, Vector2 fingerPosition)
        {
            var worldRay = _playerController.ScreenPointToRay(fingerPosition);
            var interactionLength = _playerController.InteractionLength;
            var blockUnderCrosshair = _rayBoxCollisionService.Raycast(true, worldRay, interactionLength);

            var isNewBlock = false;
            if (blockUnderCrosshair != null && CheckInteractionDistance(blockUnderCrosshair.Value))
            {
                var blockData = _map.GetBlockData(blockUnderCrosshair.Value.X, blockUnderCrosshair.Value.Y, blockUnderCrosshair.Value.Z);
                var blockUnderCrosshairReal = _map.GetBlock(blockData.Id);
                if (blockUnderCrosshairReal != null)
                {
                    var selectedBoundingBox = blockUnderCrosshairReal.GetSelectedBoundingBox(blockUnderCrosshair.Value,
                        blockData.Metadata);

                    // A false state, or a block the player cannot reach, leaves isNewBlock false,
                    // so the highlight is hidden below while the stored positions stay unchanged.
                    if (state && (selectedBoundingBox.size == Vector3.zero || _playerController.CanInteractWithBlock(selectedBoundingBox)))
                    {
                        _view.HighlightBlock(blockUnderCrosshair.Value, 1f);
                        _lastBlockPosition = _currentBlockPosition;
                        _currentBlockPosition = blockUnderCrosshair.Value;
                        isNewBlock = true;
                    }
                }
            }
            else
            {
                // A miss or an out-of-reach hit restores the previous cell and stops any dig in
                // progress.
                _currentBlockPosition = _lastBlockPosition;
                DigStop();
            }

            if (!isNewBlock)
            {
                _view.HideBlockHighlighting();
            }

            // No Selected event is raised while eating.
            if (_eatTime > 0f)
            {
                return;
            }

            OnSelected(_lastBlockPosition != _currentBlockPosition || !isNewBlock);
        }

        /// <summary>
        /// The direction is scaled by strength, so its length carries the launch power to
        /// ShootAction.
        /// </summary>
        public void LaunchProjectile(float strength)
        {
            var direction = GetAimingDirection()*strength;
            _processActionService.ShootAction(direction);
        }

        public void PutBlockText(string text, Vector3i position)
        {
            // Without a block at the position the text is dropped; otherwise it reaches the block
            // through OnBlockActivated.
            var block = _map.GetBlock(position);
            if (block == null)
                return;

            var blockData = _map.GetBlockData(position);
            block.OnBlockActivated(_blocksProcessService, position, blockData, _playerController.GetPlayerDirection(), text);
        }

        public void TryCastHook()
        {
            if (!_playerController.IsAlive) return;
            
            _audioController.PlayThrowing();
            _playerController.CastHook(true);
            // OnCastHook removes itself when it runs, so each cast launches one projectile on the
            // next target-block hit.
            _playerController.HitTargetBlock += OnCastHook;
        }

        public ProcessBlockResult TryRemoveBlock(Vector2 fingerPosition, DigEventArgs digEventArgs)
        {
            // Fails unless DigStart set a positive break time that DigStop has not yet cleared.
            if (_breakTime <= 0f) 
                return ProcessBlockResult.Failed;

            // Elapsed dig time, minus the delay, divided by the break time and truncated, must be
            // at least 1. For example, a start at 10.0 with delay 0.2 and break time 1.5 fails at
            // 11.6 (1.4 / 1.5 gives 0) and passes at 11.8 (1.6 / 1.5 gives 1).
            if ((int) ((Time.time - digEventArgs.TimeDigStart - digEventArgs.DigTimeDelay) / _breakTime) <= 0)
                return ProcessBlockResult.Failed;

            _view.HideBlockHighlighting();
            // The highlight is hidden and DigFinished is raised as soon as the time is up, before
            // the position and permission checks, so both happen even when a failure is returned
            // below.
            OnDigFinished(Time.time);

            var digDirection = _playerController.ScreenPointToRay(fingerPosition);
            var interactionLength = _playerController.InteractionLength;
            var blockUnderCrosshair =
                _rayBoxCollisionService.Raycast(true, digDirection, interactionLength);

            // The ray must still hit the exact cell recorded by DigStart and stay within reach;
            // moving to another block fails.
            if (!blockUnderCrosshair.HasValue ||
                _digStartedBlockPosition == null ||
                _digStartedBlockPosition != blockUnderCrosshair ||
                !CheckInteractionDistance(blockUnderCrosshair.Value))
                return ProcessBlockResult.Failed;

            var playerHitBlockCoord = blockUnderCrosshair.Value;
            var chunk = _map.GetChunk(Chunk.ToChunkPosition(playerHitBlockCoord));
            var blockData = _map.GetBlockData(playerHitBlockCoord.X, playerHitBlockCoord.Y, playerHitBlockCoord.Z);
            var playerHitBlock = _blockSet[blockData.Id];

            var chunkState = CheckNeighborChunkState(chunk.Position);
            // TV and rent-exempt blocks can be removed even when neighbour chunks are missing or
            // the map border is near.
            if (chunkState.HasValue && blockData.Id != TvBlockId && blockData.Id != RentExemptBlockId)
                return chunkState.Value;

            // In another player's chunk, only TV and rent-exempt blocks are exempt; anything else
            // needs a known renter who allows chunk edits. Spawn zones refuse all removal.
            switch (chunk.RentStatus)
            {
                case ChunkRentStatus.RentedByOtherPlayer:
                    if (blockData.Id != TvBlockId && 
                        blockData.Id != RentExemptBlockId)
                    {                        
                        if (!_friendshipService.AllUsers.ContainsKey(chunk.RenterId) ||
                            !_friendshipService.AllUsers[chunk.RenterId].AllowsChunksEdit)
                        {
                            return ProcessBlockResult.RentedChunk;
                        }
                    }

                    break;
                case ChunkRentStatus.SpawnZone:
                    return ProcessBlockResult.SpawnZone;
            }

            // Only breakable blocks are removed; otherwise the rent-based result at the end is
            // still returned.
            if (playerHitBlock != null && playerHitBlock.IsBlockBreakable)
            {
                if (playerHitBlock.Id == TvBlockId && _playerController.InBattle)
                    return ProcessBlockResult.DigTvBlockInBattleMode;

                // Cast before BreakBlock, while the hit block is still on the map; the
                // non-extended ray gives the cell in front of the hit face.
                var alphaBlockCoord =
                    _rayBoxCollisionService.Raycast(false, digDirection, interactionLength);

                playerHitBlock.BreakBlock(_blocksProcessService, playerHitBlockCoord, null);

                if (blockData.Id == FireBlockId)
                {
                    _audioController.PlayFireExtinguishing(playerHitBlockCoord);
                }
                else
                {
                    _audioController.PlayRemoveBlock();
                }

                // White is used when the front cell cannot be found. Otherwise opaque blocks take
                // their particle light from the front cell and transparent ones from their own
                // cell.
                var particlesLight = Color.white;

                if (alphaBlockCoord != null)
                {
                    particlesLight = _environmentController.GetBlockLight(playerHitBlock.IsTransparent
                        ? playerHitBlockCoord
                        : alphaBlockCoord.Value);
                }

                SLogger.Log(SLogger.LogComponents.Blocks,
                    () =>
                        "DigDirection: " + digDirection + "; alphaBlockCoord: " + alphaBlockCoord +
                        "; particlesLight: " + particlesLight);

                // Uses the metadata read before the break, so the particles appear at the centre
                // of the removed block's selection box.
                var centerOfBlock = playerHitBlock.GetSelectedBoundingBox(playerHitBlockCoord, blockData.Metadata).center;

                _blockSfxController.ShowCrashParticles(centerOfBlock, playerHitBlock, blockData.Metadata, particlesLight);

                OnBlockDestroyed(playerHitBlock.Id);
            }
            if (chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer ||
                chunk.RentStatus == ChunkRentStatus.BonusChunk)
                return ProcessBlockResult.SuccessInMyChunk;
            return ProcessBlockResult.Success;
        }

        public void TryToEatFood(DigEventArgs eatEventArgs)
        {
            // Same timing rule as TryRemoveBlock, using _eatTime; with a 2.0 second eat time the
            // item is consumed once 2.0 seconds have passed after the delay.
            if ((int)((Time.time - eatEventArgs.TimeDigStart - eatEventArgs.DigTimeDelay) / _eatTime) <= 0)
                return;

            // Only potions with valid metadata are logged, because ItemDamage is used as the key
            // into ItemPotionInfos.
            if (_playerController.CurrentItem.Item is ItemPotion
                && _playerController.CurrentItem.Item.IsValidMetadata(_playerController.CurrentItem.ItemDamage))
            {
                var eventName = "Drink Potion";
                var eventVal = new Dictionary<string, string>()
                {
                    {"Potion", PotionHelper.ItemPotionInfos[_playerController.CurrentItem.ItemDamage].PotionType}
                };
                AnalyticsWrapper.LogEventWithParameters(eventName, eventVal);
            }

            _processActionService.ConsumeHandItemAction();
            OnDigFinished(Time.time);
        }

        public void TryToThrowItem()
        {
            // Dead players, throws within FrequencyThrowingItems seconds of the last one, and
            // hands without a throwable item are ignored.
            if (!_playerController.IsAlive
                || Time.time - _timeToThrownItem < FrequencyThrowingItems
                || !_playerController.IsThrowableItemInHand
               )
                return;

            _playerController.ThrowAnimation();
            _threadController.AddTaskToMainThread(_audioController.PlayThrowing);
            _timeToThrownItem = Time.time;
            // Throws always use full strength, unlike bow shots, which pass their charge.
            LaunchProjectile(1f);
        }

        public void UpdateCollidedBlocksWithPlayer(IList<Vector3i> collidedBlocksPos)
        {
            // Interactive blocks whose collision handler returns true are reported to the server
            // by chunk-local position and chunk position.
            for (var i = 0; i < collidedBlocksPos.Count; i++)
            {
                var blockPos = collidedBlocksPos[i];
                var blockData = _map.GetBlockData(blockPos);
                var block = _blockSet[blockData.Id];
                if (block != null && block.IsInteractive && block.OnPlayerCollidedWithBlock(_blocksProcessService, blockPos, blockData))
                {
                    _processActionService.UseBlockAction(Chunk.ToLocalPosition(blockPos), Chunk.ToChunkPosition(blockPos));
                }
            }
        }

        public IList<IReleasable> Release()
        {
            // Clears four of the events and removes every handler added to the player controller;
            // removing OnCastHook when it was never added has no effect.
            DigFinished = null;
            DigStarted = null;

            OpenEntity = null;
            Selected = null;

            _playerController.HitTargetBlock -= PlayerControllerOnHitTargetBlock;
            _playerController.HealthChanged -= PlayerControllerOnHealthChanged;
            _playerController.RangeWeaponCharged -= PlayerControllerOnRangeWeaponCharged;
            _playerController.HitTargetBlock -= OnCastHook;

            _processActionService = null;
            _environmentController = null;

            // The caller releases the view and the SFX controller next.
            return new List<IReleasable>
            {
                _view,
                _blockSfxController
            };
        }

        private void OnCastHook()
        {
            _playerController.HitTargetBlock -= OnCastHook;
            // Hook casts launch at 0.4 strength.
            LaunchProjectile(0.4f);
        }

        private void PlayerControllerOnHealthChanged(int health)
        {
            // Death, or health at or below zero, hides the block highlight.
            if (health <= 0)
                _view.HideBlockHighlighting();
        }

        private void PlayerControllerOnHitTargetBlock()
        {
            _blockSfxController.ItemOnHitTargetBlock(_playerController.Head.Position, _playerController.InteractionLength);
        }

        private void PlayerControllerOnRangeWeaponCharged(float strength)
        {
            // A potion is consumed only when fully charged, within 0.001 of 1, so 0.9995 counts. A
            // bow fires only when arrows are in the inventory; other items do nothing.
            if (_playerController.IsHolding(PotionItemId) && 
            MathU.Approximately(strength, 1f, 0.001f))
            {
                _processActionService.ConsumeHandItemAction();
                return;
            }
            if (!_playerController.IsHolding(BowItemId) || !_playerController.IsArrowInInventory)
                return;

            LaunchProjectile(strength);
        }

        private bool CheckInteractionDistance(Vector3i point)
        {
            // Distance runs from the server-side player position to the cell centre. For a player
            // at (0,0,0), cell (3,0,4) has centre (3.5,0.5,4.5), giving 12.25 + 0.25 + 20.25 =
            // 32.75, within reach when the distance is 6 (36).
            return _playerController.ServerPosition.SquareDistanceTo(point + _blockOffset) <= _interactionSquareDistance;
        }

        /// <summary>
        /// Returns null when all neighbour chunks are ready, otherwise the failure result that
        /// matches the map's answer.
        /// </summary>
        private ProcessBlockResult? CheckNeighborChunkState(Vector2i chunkPosition)
        {
            var status = _map.CheckIsNeighborChunksReady(chunkPosition);

            switch (status)
            {
                case NeighborChunkStatus.NotAllChunkReady:
                    return ProcessBlockResult.NeighborChunkAbsent;
                case NeighborChunkStatus.BorderMap:
                    return ProcessBlockResult.ModifyBorderMap;
                default:
                    return null;
            }
        }

        /// <summary>
        /// First person aims along the screen-centre ray. Third person aims from the head to the
        /// block the crosshair hits within 100 units, or to the point 100 units along the ray, so
        /// the projectile from the head passes the crosshair target.
        /// </summary>
        private Vector3 GetAimingDirection()
        {
            var ray = _playerController.ScreenPointToRay(_centerOfScreen);
            if (_playerController.PlayerCameraMode == PlayerViewMode.FirstPersonMode)
                return ray.direction;

            var intersection = _rayBoxCollisionService.Intersection(ray, 100f, false, false, BlockSet.RayMissBlocks).Second;
            var blockPos = intersection ?? ray.GetPoint(100);
            return blockPos - _playerController.Head.Position;
        }

        /// <summary>
        /// These raisers use null-conditional invokes, so raising with no subscribers does nothing.
        /// </summary>
        private void OnBlockDestroyed(byte targetBlockId)
        {
            BlockDestroyed?.Invoke(targetBlockId);
        }

        private void OnBuiltOnChunk(IChunk chunk)
        {
            BuiltOnChunk?.Invoke(chunk);
        }

        private void OnDigFinished(float elapsedTime)
        {
            DigFinished?.Invoke(elapsedTime);
        }

        private void OnDigStarted(IChunk chunk, byte blockId)
        {
            DigStarted?.Invoke(chunk, blockId);
        }

        private void OnOpenEntity(Model.Map.Block.Block block, Vector3i position)
        {
            OpenEntity?.Invoke(block, position);
        }

        private void OnSelected(bool isNewBlock)
        {
            Selected?.Invoke(isNewBlock);
        }

        /// <summary>
        /// Returns true when the hit block consumed the tap, which stops Build from using the held
        /// item. Blocks that overlap the player's own bounding box or are out of interaction range
        /// are skipped.
        /// </summary>
        private bool PerformActionOnBlock(Ray worldRay, float interactionLength)
        {
            var result = false;
            var blockUnderCrosshair = _rayBoxCollisionService.Raycast(true, worldRay, interactionLength);

            if (blockUnderCrosshair != null && CheckInteractionDistance(blockUnderCrosshair.Value))
            {
                var chunk = _map.GetChunk(Chunk.ToChunkPosition(blockUnderCrosshair.Value));
                var localPosition = Chunk.ToLocalPosition(blockUnderCrosshair.Value);
                var blockData = chunk.GetBlockData(localPosition.X, localPosition.Y, localPosition.Z);
                var hitBlock = _blockSet[blockData.Id];

                if (hitBlock != null)
                {
                    var selectedBoundingBox = hitBlock.GetSelectedBoundingBox(blockUnderCrosshair.Value, blockData.Metadata);

                    if (!_playerController.BoundingBoxIntersectWith(new[] { selectedBoundingBox }) && _playerController.CanInteractWithBlock(selectedBoundingBox))
                    {
                        if (hitBlock.IsInteractive)
                        {
                            // A cake is not eaten unless the player is hungry, and false lets
                            // Build go on to use the held item.
                            if (hitBlock is CakeBlock && !_playerController.IsHungry)
                            {
                                return false;
                            }

                            // A non-null affected position means the block changed state, and that
                            // position, which may differ from the hit cell, is sent to the server.
                            var affectedPosition = hitBlock.OnBlockActivated(_blocksProcessService, blockUnderCrosshair.Value, blockData,
                                _playerController.GetPlayerDirection(), string.Empty);
                            result = affectedPosition != null;
                            if (result)
                            {
                                _processActionService.UseBlockAction(Chunk.ToLocalPosition(affectedPosition.Value),
                                    Chunk.ToChunkPosition(affectedPosition.Value));
                            }
                        }
                        else if (hitBlock.CanBeOpen)
                        {
                            result = true;
                            OnOpenEntity(hitBlock, blockUnderCrosshair.Value);
                        }
                    }
                }
            }
            return result;
        }

        private void PlayPutBlockSound(Model.Map.Block.Block hitBlock)
        {
            // Filled buckets are checked first. An empty bucket gets the remove-water or
            // remove-lava sound by the hit block, and everything else plays the default put sound.
            if (_playerController.CurrentItem.Item.Id == WaterBucketId)
            {
                _audioController.PlayPutWater();
            }
            else if (_playerController.CurrentItem.Item.Id == LavaBucketId)
            {
                _audioController.PlayPutLava();
            }
            else if (hitBlock.IsWater && _playerController.CurrentItem.Item.Id == EmptyBucketId)
            {
                _audioController.PlayRemoveWater();
            }
            else if (hitBlock.IsLava && _playerController.CurrentItem.Item.Id == EmptyBucketId)
            {
                _audioController.PlayRemoveLava();
            }
            else
            {
                _audioController.PlayPutBlock();
            }
        }

        private bool ShouldShiftHitPositionDownForReplacableBlock(Model.Map.Block.Block hitBlock, BlockData hitBlockData)
        {
            // Bone meal on tall grass must keep the grass as the hit target, so it blocks
            // replacement.
            bool shouldApplyBoneMeal = hitBlock.Id == TallGrassId &&
                                       _playerController.IsHolding(DyeItemId) &&
                                       _playerController.CurrentItem.ItemDamage == BoneMealMetadata;

            // Replaceable blocks are overwritten in place, except liquids and fire.
            bool shouldReplaceCurrentBlock = hitBlock.IsReplaceable(hitBlockData.Metadata) &&
                                             !hitBlock.Material.IsLiquid && 
                                             hitBlock.Material.MaterialType != BlockMaterialType.Fire &&
                                             !shouldApplyBoneMeal;

            // Water and lava buckets also fill non-solid cells in place.
            bool canClearSpaceByReplacingBlockWithBucket = (!hitBlock.IsSolid) &&
                                                           (_playerController.IsHolding(WaterBucketId) || 
                                                            _playerController.IsHolding(LavaBucketId));
            
            return shouldReplaceCurrentBlock || canClearSpaceByReplacingBlockWithBucket;
        }
    }
}
