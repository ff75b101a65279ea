/*
 * Drives the local player by pairing an IPlayer model, which holds position, motion, health and
 * status flags, with a swappable IPlayerView that renders the camera, body, animations, particles
 * and light. Input-facing calls such as Move, SetSneakMode, ChargingRangeWeapon or EatingStart set
 * model flags, fold their speed factors into one multiplier and pass visual work to the view. The
 * view's events come back as sounds, light refreshes, elytra posing and re-raised public events.
 * The constructor builds the view, Initialize(GameType) must run before anything reads
 * InventoryController, and Initialize(bool) then resets per-spawn state; Release hands the model
 * and inventory back to the caller.
 */
namespace Planet.Controller.Entity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Model.Entity;
    using Model.Map.Block;
    using Model.Map.Item;
    using Model.Map.Item.Data;
    using Model.StatusEffects;
    using protocol;
    using Service.Map;
    using Service.Skin;
    using Tools;
    using Tools.Extensions;
    using Tools.Map;
    using View.Entity;
    using UnityEngine;
    using Zenjector.Interface;
    using Audio;
    using Controller.Inventory;
    using Environment;
    using Enums;
    using Enums.View;
    using Model.Map;
    using Model.Map.Block.Material;
    using Model.Options;
    using Service.Tools;
    using View.Game.Survival;

    public class PlayerController : IPlayerController, IReleasable
    {
        #region Fields

        /// <summary>
        /// Game-mode factor stored on the model in Initialize(GameType); creative games get twice
        /// the default.
        /// </summary>
        private const float CreativeSpeedMultiplier = 2f;
        /// <summary>
        /// Reference speed: MovementSpeed is divided by it to get _movementSpeedMultiplier, so 6.28
        /// maps to 1 and 12.56 maps to 2.
        /// </summary>
        private const float DefaultPlayerSpeed = 6.28f;
        private const float DefaultSpeedMultiplier = 1f;
        /// <summary>
        /// Factor passed to the inventory's dig time calculation while the player is in water.
        /// </summary>
        private const int DigTimeScalePenalty = 5;
        /// <summary>
        /// Item ids compared against CurrentItem.Item.Id through IsHolding.
        /// </summary>
        private const short BowItemId = 261;
        private const short CrossbowItemId = 471;
        private readonly IAudioController _audioController;
        private readonly IEnvironmentController _environmentController;
        private readonly IGenericFactory<IPlayerInventoryController> _inventoryControllerFactory;
        private readonly INauseaStatusEffectView _nauseaStatusEffectView;
        private readonly IOptions _options;
        private readonly IPlayer _player;
        private readonly IGenericFactory<IPlayerView> _playerViewFactory;
        private readonly IRayBoxCollisionService _rayBoxCollisionService;
        private readonly ISkinService _skinService;
        private readonly IToolsService _toolsService;

        /// <summary>
        /// FOV offset added in UpdateFOVUsingBowAndMovementFactor: -10 while a bow charges, 0
        /// otherwise.
        /// </summary>
        private float _bowModifierFOV;
        /// <summary>
        /// The three *ModifierMovementSpeed fields and _movementSpeedMultiplier are multiplied
        /// together in UpdateSpeed. Each modifier sits at 1 while its state is off and 0.5 while it
        /// is on.
        /// </summary>
        private float _bowModifierMovementSpeed = DefaultSpeedMultiplier;
        /// <summary>
        /// Ticks left before food can be eaten again after EatingStop. TimeControllerOnTick counts
        /// it down, and ItemCanBeEaten needs it at 0 or below.
        /// </summary>
        private int _eatDelay;
        private float _eatingModifierMovementSpeed = DefaultSpeedMultiplier;
        private GameType _gameType;
        /// <summary>
        /// Kept squared so CanInteract can compare sqrMagnitude without a square root. Recomputed
        /// when the protocol settings arrive.
        /// </summary>
        private float _interactionDistanceSqr;
        private IPlayerInventoryController _inventoryController;
        /// <summary>
        /// Remembers the last burning state sent to the view so SetCameraMode can replay it on a
        /// new view.
        /// </summary>
        private bool _isBurning;
        private bool _isWalk;
        /// <summary>
        /// Block ids at the feet and head, recorded when a move enters a new block.
        /// CheckBlockChangeOnPlayerPosition compares the map against them.
        /// </summary>
        private int _lastLowerBlockWithPlayer;
        private int _lastUpperBlockWithPlayer;
        private float _maxHitDistanceSqr;
        private float _movementSpeed;
        private float _movementSpeedMultiplier;
        /// <summary>
        /// Last status effect list given to the view, replayed when SetCameraMode rebuilds it.
        /// </summary>
        private List<pStatusEffect> _particleStatusEffects;
        private IPlayerView _playerView;
        /// <summary>
        /// Last light applied to the view. It is reused when the view is rebuilt or the armor
        /// changes, and GetToolViewData hands it out.
        /// </summary>
        private Color32 _prevLightColor;
        private float _sneakModifierMovementSpeed = DefaultSpeedMultiplier;

        #endregion

        /// <summary>
        /// Order matters here: SetCameraMode creates the view, so it must run before BuildAnimation
        /// and any other view-backed member. The squared ranges are taken from the current settings
        /// now and again when ProtocolSettingsInitialized fires. The player starts disabled, and
        /// gravity is off when the options say the player is flying.
        /// </summary>
        public PlayerController(
            IPlayer player,
            IGenericFactory<IPlayerInventoryController> inventoryControllerFactory,
            IGenericFactory<IPlayerView> playerViewFactory,
            IOptions options,
            IAudioController audioController,
            IEnvironmentController environmentController,
            ISkinService skinService,
            IRayBoxCollisionService rayBoxCollisionService,
            IToolsService toolsService,
            INauseaStatusEffectView nauseaStatusEffectView)
        {
            _audioController = audioController;
            _environmentController = environmentController;
            _player = player;
            _skinService = skinService;
            _inventoryControllerFactory = inventoryControllerFactory;
            _playerViewFactory = playerViewFactory;
            _options = options;
            _rayBoxCollisionService = rayBoxCollisionService;
            _toolsService = toolsService;
            _nauseaStatusEffectView = nauseaStatusEffectView;

            _toolsService.ProtocolSettingsInitialized += ToolsServiceOnProtocolSettingsInitialized;

            _interactionDistanceSqr = _toolsService.SetupProtocolSettings.InteractionDistance * _toolsService.SetupProtocolSettings.InteractionDistance;
            _maxHitDistanceSqr = _toolsService.SetupProtocolSettings.MaxHitDistance * _toolsService.SetupProtocolSettings.MaxHitDistance;

            _player.HealthsChanged += PlayerOnHealthsChanged;
            _player.Enabled = false;

            var cameraMode = _options.EnableThirdPersonCamera
                ? PlayerViewMode.ThirdPersonMode
                : PlayerViewMode.FirstPersonMode;

            SetCameraMode(cameraMode, true);

            if (_options.EnableThirdPersonCamera)
            {
                SetThirdCameraDistance(_options.ThirdPersonCameraDistance);
            }

            _player.IsGravity = !_options.IsFlying;

            BuildAnimation(true);
            MovementSpeed = DefaultPlayerSpeed;
            MaxJumpHeight = 1.3f;
            // Launch speed that peaks at MaxJumpHeight, v = sqrt(2 * -g * h). The gravity setting
            // is negated, so a negative setting gives a real root. For example, g = -20 gives
            // sqrt(52) ≈ 7.21.
            JumpVelocity = Mathf.Sqrt(2 * -_toolsService.SetupProtocolSettings.GravityAcceleration * MaxJumpHeight);
        }

        #region Events

        public event Action<Vector3> CameraPositionChange;
        public event Action<int> HealthChanged;
        public event Action CurrentItemUpdated;
        public event Action HitTargetBlock;
        public event Action<int[]> HotbarChanged;
        public event Action<float> RangeWeaponCharged;
        public event Action<PlayerMove> TransformChanged;

        #endregion

        #region Properties

        public int Absorption { get; set; }
        public int ArmorValue { get; set; }
        /// <summary>
        /// Attack cooldown: ResetAttackTicks sets the counter to MinTicksBetweenHits, and this
        /// turns true again once the counter is back at 0.
        /// </summary>
        public bool AttackTickElapsed => _player.CurrentAttackTicks == 0;

        public AudioListener AudioListener => _playerView.AudioListener;

        public float BaseDigSpeed { get; set; }

        /// <summary>
        /// Id of the map block that contains the camera position.
        /// </summary>
        public byte BlockIdInCamera => _player.Map.GetBlockData(Vector3i.Unity2MapPosition(Camera.Position)).Id;

        public Bounds BoundingBox => _player.BoundingBox;

        public short LastSentBodyContacts
        {
            get => _player.LastSentBodyContacts;
            set => _player.LastSentBodyContacts = value;
        }

        public short BodyContactsData => _player.BodyContactsData;

        public ITransform Camera => _playerView.Camera;
        public Vector2 CameraRotation => (Vector2) Camera.Rotation.eulerAngles;
        /// <summary>
        /// Only survival games allow attacking.
        /// </summary>
        public bool CanAttackEnemy => _gameType == GameType.Survival;
        public Vector2i ChunkPosition => _player.ChunkPosition;
        public int CurrentHotbarSlot => InventoryController.CurrentHotBarSlot;

        /// <summary>
        /// Returns ItemStack.Empty before Initialize(GameType) has created the inventory
        /// controller. This lets the getter be read early without the error log in
        /// InventoryController.
        /// </summary>
        public ItemStack CurrentItem
        {
            get
            {
                if (_inventoryController == null)
                {
                    return ItemStack.Empty;
                }

                return InventoryController.CurrentItem;
            }
        }

        public int CurrentItemSlot => InventoryController.CurrentInventorySlot;
        public float CurrentRotationY => _player.Rotation.y;

        #region IEnableEntity

        public bool Enabled
        {
            get => _playerView.Enabled;
            set => _playerView.Enabled = value;
        }

        #endregion

        public int FoodPoints
        {
            get => _player.FoodPoints;
            set => _player.FoodPoints = value;
        }

        public ITransform Head => _playerView.Head;
        public Vector3i HeadPosition3I => Vector3i.Unity2MapPosition(Head.Position);

        public int Health
        {
            get => _player.Health;
            set => _player.Health = value;
        }

        public float HighlightSize => _playerView.HighlightSize;

        public float HitSpeed { get; set; }

        public long Id => _player.Id;

        public bool InBattle
        {
            get => _player.InBattle;
            set => _player.InBattle = value;
        }

        public float InteractionLength => _playerView.InteractionLength;

        /// <summary>
        /// Logs an error when read before Initialize(GameType) has set it, and still returns the
        /// null value.
        /// </summary>
        public IPlayerInventoryController InventoryController
        {
            get
            {
                if (_inventoryController == null)
                {
                    SLogger.LogError(
                        "PlayerController.InventoryController is initialized in GameProcessController.ProcessEventServiceOnJoinMapSucceeded");
                }

                return _inventoryController;
            }
            private set => _inventoryController = value;
        }

        public bool Invisibility
        {
            get => _playerView.Invisibility;
            set => _playerView.Invisibility = value;
        }

        public bool IsAlive => _player.IsAlive;

        /// <summary>
        /// Scans every main inventory slot and returns true at the first one holding either of the
        /// two listed item ids. An empty inventory array gives false.
        /// </summary>
        public bool IsArrowInInventory
        {
            get
            {
                for (var i = 0; i < InventoryController.Inventory.MainInventory.Length; i++)
                {
                    if (InventoryController.Inventory.MainInventory[i].Item.Id == 262 ||
                        InventoryController.Inventory.MainInventory[i].Item.Id == 440)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool IsEating => _player.IsEating;

        /// <summary>
        /// Checks armor slot 1 for the listed item id and requires its damage to be below
        /// MaxDurability - 1. With MaxDurability 10, a damage of 8 passes and 9 fails.
        /// </summary>
        private bool IsUnbrokenElytraEquipped
        {
            get
            {
                var item = InventoryController.Inventory.ArmorInventory[1];
                return (item.Item.Id == 443 && item.ItemDamage < item.MaxDurability - 1);
            }
        }

        /// <summary>
        /// Walking only counts while alive, so a dead player reports false even if _isWalk was left
        /// set.
        /// </summary>
        private bool IsWalk => IsAlive && _isWalk;

        public int MoveActionIntervalMilliseconds
        {
            get => _player.MinTimeBetweenMoveActionMilliseconds;
            set => _player.MinTimeBetweenMoveActionMilliseconds = value;
        }

        public bool IsElytraActivated => _player.IsElytraActivated;
        public bool IsFoodPoisoned => _player.IsFoodPoisoned;
        public bool IsHeadInWater => _player.IsHeadInWater;
        public bool IsHungry => _player.IsHungry;
        public bool IsInPortal => _player.IsInPortal;
        public bool RangeWeaponIsCharging => _player.RangeWeaponIsCharging;
        public bool IsPoisoned => _player.IsPoisoned;
        public bool IsThrowableItemInHand => BlockFactory.ThrowableItems.Contains(CurrentItem.Item.Id);

        /// <summary>
        /// Empty hands always give false. Otherwise food can be eaten once the eat delay has run
        /// out and the player is hungry. Items in HungerIndependentItems pass regardless of delay,
        /// hunger or IsFood.
        /// </summary>
        public bool ItemCanBeEaten
        {
            get
            {
                if (CurrentItem.IsEmpty)
                {
                    return false;
                }

                var itemIndependentFromHunger = BlockFactory.HungerIndependentItems.Contains(CurrentItem.Item.Id);
                return (_eatDelay <= 0 && CurrentItem.Item.IsFood && IsHungry) || itemIndependentFromHunger;
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so only the bow case also needs arrows. Throwables and
        /// a charged crossbow show the cross on their own.
        /// </summary>
        public bool NeedShowCross => IsAlive && 
            (IsThrowableItemInHand || HoldingChargedCrossbow || IsHolding(BowItemId) && IsArrowInInventory);

        /// <summary>
        /// A crossbow stack that carries an RGB value counts as charged.
        /// </summary>
        public bool HoldingChargedCrossbow => IsHolding(CrossbowItemId) && CurrentItem.RGB.HasValue;

        public float JumpVelocity
        {
            get => _player.JumpVelocity;
            set => _player.JumpVelocity = value;
        }

        public long KillerId { get; set; }

        public Vector3i KillerPosition
        {
            get => _playerView.KillerPosition;
            set => _playerView.KillerPosition = value;
        }

        public pDamageType LethalDamageType { get; set; }
        public Vector3 LookDirection { get; private set; }

        public float MaxJumpHeight
        {
            get => _player.MaxJumpHeight;
            set => _player.MaxJumpHeight = value;
        }

        public int MinTicksBetweenHits { get; set; }

        public bool TryingToShootWithCrossbow
        {
            get => _player.TryingToShootWithCrossbow;
            set => _player.TryingToShootWithCrossbow = value;
        }

        /// <summary>
        /// Setting the speed also stores it as a ratio of DefaultPlayerSpeed and reapplies the
        /// combined multiplier. For example, 9.42 gives a ratio of 1.5.
        /// </summary>
        public float MovementSpeed
        {
            get => _movementSpeed;
            set
            {
                _movementSpeed = value;
                _movementSpeedMultiplier = value / DefaultPlayerSpeed;
                UpdateSpeed();
            }
        }

        public string Name => _options.Nickname;
        public int OxygenValue { get; set; }
        public PlayerViewMode PlayerCameraMode => _playerView.PlayerCameraMode;
        public Vector3 Position => _player.Position;
        public Vector3i Position3I => _player.Position3I;

        public bool Respawning
        {
            get => _playerView.Respawning;
            set => _playerView.Respawning = value;
        }
        
        /// <summary>
        /// Chunk derived from the view's server-side position, not from the model's position.
        /// </summary>
        public Vector2i ServerChunkPosition => Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(ServerPosition));

        public Vector3 ServerPosition => _playerView.ServerPosition;

        public Bounds ServerPositionBoundingBox => new Bounds(_playerView.ServerPosition, _player.BoundsSize);

        /// <summary>
        /// Builds a new list on each read and sorts it with StatusEffect.CompareTo. Adding to or
        /// removing from the returned list leaves the model's dictionary unchanged.
        /// </summary>
        public List<StatusEffect> StatusEffectsList
        {
            get
            {
                var list = _player.StatusEffects.Values.ToList();
                list.Sort((a, b) => a.CompareTo(b));
                return list;
            }
        }

        #endregion

        /// <summary>
        /// An empty hand plays the plain attack and a weapon plays the sword swing. Any other item
        /// reuses the dig animation once.
        /// </summary>
        public void AttackAnimation()
        {
            if (InventoryController.CurrentItem.IsEmpty)
            {
                _playerView.AttackAnimation();
                return;
            }

            if (InventoryController.CurrentItem.Item is ItemWeapon)
            {
                _playerView.SwordAttackAnimation();
            }
            else
            {
                _playerView.DigAnimation(true);
            }
        }

        /// <summary>
        /// Returns true as soon as any box overlaps the player's bounds; an empty array gives
        /// false.
        /// </summary>
        public bool BoundingBoxIntersectWith(Bounds[] aabb)
        {
            for (var i = 0; i < aabb.Length; i++)
            {
                if (_player.BoundingBox.Overlaps(aabb[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only a bow narrows the FOV, by 10 with a 1 second tween. Every range weapon halves
        /// movement speed while charging, until CancelShooting or TryToLaunchArrow restores it.
        /// </summary>
        public void ChargingRangeWeapon()
        {
            if (IsHolding(BowItemId))
            {
                _bowModifierFOV = -10f;
                UpdateFOVUsingBowAndMovementFactor(1f);
            }

            _playerView.ChargingRangeWeapon();
            _audioController.PlayPullingBow();
            _bowModifierMovementSpeed = 0.5f;
            UpdateSpeed();
        }

        public void BuildAnimation(bool once)
        {
            _playerView.BuildAnimation(once);
        }

        /// <summary>
        /// Undoes ChargingRangeWeapon: it clears the crossbow flag, stops the pull sound, and
        /// restores speed and FOV with a 0.2 second tween.
        /// </summary>
        public void CancelShooting()
        {
            TryingToShootWithCrossbow = false;
            _audioController.StopPullingBow();
            _bowModifierMovementSpeed = 1f;
            _bowModifierFOV = 0f;
            UpdateSpeed();
            UpdateFOVUsingBowAndMovementFactor(.2f);
            _playerView.CancelShooting();
        }

        /// <summary>
        /// First rejects targets whose center is farther than the given squared distance from the
        /// player's bounds center. With interactionDistSqr 25, a target 6 units away (36) fails
        /// without a ray. Otherwise, when checkObstacle is set, a ray is cast from the head toward
        /// the target for the full distance and any block hit fails it. Last, the view can veto the
        /// target.
        /// </summary>
        public bool CanInteract(Vector3 boundsCenter, float interactionDistSqr, bool checkObstacle = false)
        {
            var result = true;
            var distSqr = boundsCenter - BoundingBox.center;
            if (distSqr.sqrMagnitude > interactionDistSqr)
            {
                result = false;
            }
            else
            {
                var dir = boundsCenter - Head.Position;
                var dirNormalized = dir.normalized;
                var ray = new Ray(Head.Position, dirNormalized);
                Vector3i? result2 = null;
                if (checkObstacle)
                {
                    result2 = _rayBoxCollisionService.Raycast(false, ray, dir.magnitude, false,
                        BlockSet.RayMissBlocks);
                }

                if (result2 != null || !_playerView.CanInteract(boundsCenter))
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Blocks use the protocol interaction distance, while entities use the max hit distance.
        /// </summary>
        public bool CanInteractWithBlock(Bounds bounds, bool checkObstacle = false)
        {
            return CanInteract(bounds.center, _interactionDistanceSqr, checkObstacle);
        }

        public bool CanInteractWithEntity(Bounds bounds, bool checkObstacle = false)
        {
            return CanInteract(bounds.center, _maxHitDistanceSqr, checkObstacle);
        }

        public void CastHook(bool active)
        {
            _playerView.CastHook(active);
            CheckCurrentItemLightLevelChanged();
        }

        /// <summary>
        /// Tells the view when the block at the feet or head differs from what was recorded at the
        /// last block change. This catches map changes around a player who is standing still.
        /// </summary>
        public void CheckBlockChangeOnPlayerPosition()
        {
            if (!Enabled)
            {
                return;
            }

            var blockIdLower = _player.Map.GetBlockData(Position3I).Id;
            var blockIdUpper = _player.Map.GetBlockData(HeadPosition3I).Id;
            if (_lastLowerBlockWithPlayer != blockIdLower || _lastUpperBlockWithPlayer != blockIdUpper)
            {
                _playerView.BlockWithPlayerChanged();
            }
        }

        
        /// <summary>
        /// Takes the brighter, by grayscale, of the block light at the head and the light of a
        /// luminous held item. It applies that light to the view and caches it in _prevLightColor.
        /// </summary>
        public void CheckCurrentItemLightLevelChanged()
        {
            var lightLevel = _environmentController.GetBlockLight(HeadPosition3I);
            if (BlockSet.Luminous.ContainsKey(CurrentItem.Item.Id))
            {
                var itemColor = _environmentController.GetLight(0, BlockSet.Luminous[CurrentItem.Item.Id]);
                if (((Color) itemColor).grayscale > ((Color) lightLevel).grayscale)
                {
                    lightLevel = itemColor;
                }
            }

            _playerView.SetLight(lightLevel);
            _prevLightColor = lightLevel;
        }

        /// <summary>
        /// Pushes the player away from another entity along x and z. The larger axis gap is
        /// square-rooted, both gaps are divided by that root, then scaled by min(1, 1/root) and by
        /// 0.05. For example, dx 0.5 and dz 0.2 give a root of 0.707, gaps of 0.707 and 0.283, a
        /// factor clamped to 1, and a push of (-0.035, 0, -0.014). Gaps under 0.01 add nothing,
        /// which avoids dividing by a near-zero root.
        /// </summary>
        public void CollideWithEntity(IEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            var dx = entity.Position.x - Position.x;
            var dz = entity.Position.z - Position.z;
            var vector = Mathf.Max(Mathf.Abs(dx), Mathf.Abs(dz));
            if (vector >= 0.01f)
            {
                vector = Mathf.Sqrt(vector);
                dx /= vector;
                dz /= vector;
                var num = 1 / vector;
                if (num > 1f)
                {
                    num = 1f;
                }

                dx *= num;
                dz *= num;
                dx *= 0.05f;
                dz *= 0.05f;
                AddVelocity(-dx, 0, -dz);
            }
        }

        public void Damage(int damage)
        {
            _player.Damage(damage);
        }

        public void DeselectCurrentItem()
        {
            SelectInventoryItem(-1, true);
        }

        /// <summary>
        /// Snaps the body down before disabling it. On the ground it goes to the bottom center of
        /// its bounds. In the air it goes one above the first block below with a non-zero id:
        /// falling at y 40 over a block at y 35, the ids at 40 to 36 are 0, so the body lands at y
        /// 36. Movement and FOV are then reset and the die animation starts.
        /// </summary>
        public void Die()
        {
            if (_player.IsGrounded)
            {
                SetPosition(new Vector3(BoundingBox.center.x, BoundingBox.min.y, BoundingBox.center.z));
            }
            else
            {
                var pos = Position3I;
                while (_player.Map.GetBlockData(pos).Id == 0)
                {
                    pos += Vector3i.Down;
                }

                SetPosition(new Vector3(pos.X, pos.Y + 1, pos.Z));
            }

            Enabled = false;
            Stop();
            ResetFOV();
            _playerView.StartDieAnimation();
            SetPlayerModelSkin();
        }

        public void DigStart(bool once)
        {
            _player.IsDigging = true;
            _playerView.DigAnimation(once);
        }

        /// <summary>
        /// The null check lets this run when the view is gone, for example after Release; then only
        /// the digging flag is cleared. A player still walking gets the walk animation back.
        /// </summary>
        public void DigStop()
        {
            _player.IsDigging = false;
            if (_playerView == null)
            {
                return;
            }


            _playerView.StopDigAnimation();

            if (IsWalk)
            {
                WalkAnimation(true);
            }
        }

        /// <summary>
        /// Ignored while already eating or dead. Speed is halved until EatingStop.
        /// </summary>
        public void EatingStart()
        {
            if (IsEating || !IsAlive)
            {
                return;
            }

            _player.IsEating = true;
            _playerView.EatingStart();
            _eatingModifierMovementSpeed = 0.5f;
            UpdateSpeed();
        }

        /// <summary>
        /// Stopping on a non-stackable item starts a 5-tick delay. The tick handler is attached
        /// only when the delay is 0 or below; it decrements each tick and detaches once the count
        /// drops below 0. From 5 the count reaches 0 after five ticks, which ItemCanBeEaten
        /// accepts, and the sixth tick detaches the handler. Speed is restored in every case.
        /// </summary>
        public void EatingStop()
        {
            if (_playerView == null)
            {
                return;
            }

            if (!CurrentItem.IsEmpty && !CurrentItem.IsStackable)
            {
                if (_eatDelay <= 0)
                {
                    _toolsService.TimeController.Tick += TimeControllerOnTick;
                }

                _eatDelay = 5;
            }

            _player.IsEating = false;
            _playerView.EatingStop();
            _eatingModifierMovementSpeed = 1f;
            UpdateSpeed();
        }

        public void FlyDown(bool state)
        {
            _player.IsMoveDown = state;
        }

        /// <summary>
        /// Entering flight with an animated camera stops the walk animation. Otherwise, walking
        /// resumes only with forward input, no strafing and gravity on.
        /// </summary>
        public void FlyModeSet(bool isFlyMode)
        {
            _player.IsGravity = !isFlyMode;
            if (_playerView.IsCameraAnimated && !_player.IsGravity)
            {
                WalkAnimation(false);
                return;
            }

            if (!MathU.Approximately(_player.MoveForward, 0, 0.001f) &&
                MathU.Approximately(_player.MoveStrafing, 0, 0.001f) && _player.IsGravity)
            {
                WalkAnimation(true);
            }
        }

        public void FlyUp(bool state)
        {
            _player.IsJumping = state;
        }

        /// <summary>
        /// The inventory's dig time, scaled by DigTimeScalePenalty in water, then divided by 20.
        /// </summary>
        public float GetCurrentToolDigTime(Block block)
        {
            return InventoryController.GetCurrentToolDigTime(block, _player.IsInWater ? DigTimeScalePenalty : 1) / 20f;
        }

        public CardinalDirections GetPlayerDirection()
        {
            return CardinalDirectionsExtensions.GetCardinalDirectionByRotation(_player.Rotation.y);
        }

        public ToolViewData GetToolViewData()
        {
            return new ToolViewData(_playerView.ToolEndPoint.position, _prevLightColor);
        }

        public void HideParticles()
        {
            _playerView.HideParticles();
        }

        /// <summary>
        /// Must run before anything reads InventoryController. It creates the controller keyed by
        /// the game type name, forwards its hotbar events and sets the creative speed factor.
        /// </summary>
        public void Initialize(GameType gameType)
        {
            _gameType = gameType;
            InventoryController = _inventoryControllerFactory.Create(gameType.ToString());
            InventoryController.HotbarChanged += InventoryControllerOnHotbarChanged;
            _player.GameModeSpeedMultiplier = gameType == GameType.Creative ? CreativeSpeedMultiplier : DefaultSpeedMultiplier;
        }

        /// <summary>
        /// Per-spawn reset that relies on Initialize(GameType) having run first. It clears killer
        /// info, reinitializes the view, reselects the current slot and reapplies camera and armor.
        /// It also zeroes the recorded block ids, the body contacts and the eating flag.
        /// </summary>
        public void Initialize(bool setDefaultValue = false)
        {
            LethalDamageType = pDamageType.NONE;
            KillerId = 0;

            _player.HorizontalMovementMode = _options.HorizontalMovementMode;
            _playerView.Initialize(_environmentController, _gameType);
            _playerView.SetLight(_prevLightColor);
            SetPlayerModelSkin();
            SelectInventoryItem(CurrentItemSlot);

            var cameraMode = _options.EnableThirdPersonCamera
                ? PlayerViewMode.ThirdPersonMode
                : PlayerViewMode.FirstPersonMode;
            SetCameraMode(cameraMode, setDefaultValue);

            if (_options.EnableThirdPersonCamera)
            {
                SetThirdCameraDistance(_options.ThirdPersonCameraDistance);
                _playerView.SetOptionsConditionForShadow(_options.EnableShadowProjector);
            }

            _playerView.UpdateArmor(_inventoryController.Inventory.ArmorInventory);

            _lastLowerBlockWithPlayer = 0;
            _lastUpperBlockWithPlayer = 0;
            _player.BodyContactsData = 0;
            _player.IsEating = false;
        }

        public bool IsHoldingRangeWeapon => IsHolding(BowItemId) || IsHolding(CrossbowItemId);

        public bool IsHolding(short itemId)
        {
            return CurrentItem.Item.Id == itemId;
        }

        public void Look(Vector3 rotation)
        {
            _playerView.Look(rotation);
        }

        public void Move(Vector2 position)
        {
            // Input y drives forward movement and negated input x drives strafing.
            SetStrafingAndForward(position.y, -position.x);
            _playerView.UpdateCamera();
        }

        public void MoveTo(Vector3 targetPosition)
        {
            // Heads toward the target, with a constant downward component added to the unit
            // direction.
            _player.Motion = (targetPosition - Position).normalized + Vector3.down;
        }

        public void PlayBrokenItem()
        {
            if (!IsAlive)
            {
                return;
            }

            _audioController.PlayBreakItem();
        }

        public void PlayBubblesParticle()
        {
            if (!IsAlive)
            {
                return;
            }

            _playerView.PlayBubblesParticle();
        }

        public void PlayGurgleWaterSound()
        {
            if (!IsAlive)
            {
                return;
            }

            _audioController.PlayGurgleWater();
        }

        public void PlayItemPickedUpSound()
        {
            _audioController.PlayPickup();
        }

        public void PlayLavaFlowSound(bool isInLava)
        {
            if (isInLava)
            {
                _audioController.PlayLavaFlow(Position);
            }
            else
            {
                _audioController.StopLavaFlow();
            }
        }

        public void PlayPain()
        {
            _audioController.PlayPain();
        }

        public void PlaySuffocation()
        {
            _audioController.PlaySuffocation();
        }

        public void PlayWaterFlowSound(bool isInWater)
        {
            if (isInWater)
            {
                _audioController.PlayWaterFlow(Position);
            }
            else
            {
                _audioController.StopWaterFlow();
            }
        }

        /// <summary>
        /// Opens the elytra only when an unbroken one is worn, the player is airborne and falling,
        /// and gravity is on.
        /// </summary>
        public void ProcessFlyUp()
        {
            if (IsUnbrokenElytraEquipped && !_player.IsGrounded && _player.Motion.y < 0 && _player.IsGravity)
            {
                _player.IsElytraActivated = true;
            }
        }

        public void ResetAttackTicks()
        {
            _player.CurrentAttackTicks = MinTicksBetweenHits;
        }

        public void ResetFOV()
        {
            _playerView.SetFieldOfView(_options.FieldOfView);
        }

        public void RestoreCameraPosition()
        {
            _playerView.RestoreCameraPosition();
        }

        public Ray ScreenPointToRay(Vector2 fingerPosition)
        {
            return _playerView.ScreenPointToRay(fingerPosition);
        }

        /// <summary>
        /// Slot -1 deselects, as DeselectCurrentItem does. Displaying the new item stops eating
        /// when it is empty or not food.
        /// </summary>
        public void SelectInventoryItem(int slot, bool hotbarClicked = false, bool force = false)
        {
            InventoryController.SetCurrentInventorySlot(slot, hotbarClicked);
            DisplayCurrentItem(CurrentItem, ToolType.None, force);
            OnCurrentItemUpdated();
        }

        public void SetBurningParticle(bool isBurning)
        {
            _isBurning = isBurning;
            _playerView.SetBurningParticle(isBurning);
        }

        /// <summary>
        /// Creates the view on the first call; later calls rebuild it only when the mode differs.
        /// The old view's handlers are detached before it is released. The new view then gets the
        /// captured item, tool type and invisibility, plus particles, burning, armor, light and
        /// skin. FOV is set on every call, to 60 when setDefaultFieldOfView is true. Handlers are
        /// attached only to a new view, so a same-mode call doesn't subscribe twice.
        /// </summary>
        public void SetCameraMode(PlayerViewMode mode, bool setDefaultFieldOfView)
        {
            var createCamera = false;
            if (_playerView == null)
            {
                _playerView = _playerViewFactory.Create(mode.ToString());
                createCamera = true;
            }
            else if (_playerView.PlayerCameraMode != mode)
            {
                createCamera = true;
                var itemStack = _playerView.ItemStack;
                var isInvisible = _playerView.Invisibility;
                var toolType = _playerView.CurrentToolType;

                _playerView.TransformChanged -= PlayerViewOnTransformChanged;
                _playerView.CameraPositionChange -= PlayerViewOnCameraPositionChanged;
                _playerView.AnimationBlockHit -= PlayerViewOnAnimationBlockHit;
                _playerView.PlayStepSound -= PlayStepSound;
                _playerView.Jumped -= PlayerViewOnJumped;
                _playerView.Grounded -= PlayerViewOnGrounded;
                _playerView.RangeWeaponCharged -= PlayerViewOnRangeWeaponCharged;
                _playerView.ApplicationFocus -= PlayerViewOnApplicationFocus;

                _playerView.Enabled = false;
                _playerView.ResetEffects();
                _playerView.ResetSubscription();
                _playerViewFactory.Release(_playerView);
                _playerView = _playerViewFactory.Create(mode.ToString());
                _playerView.Invisibility = isInvisible;
                _playerView.Initialize(_environmentController, _gameType);
                _playerView.SetPosition(Position);
                _playerView.SetOptionsConditionForShadow(_options.EnableShadowProjector);
                WalkAnimation(IsWalk);
                DisplayCurrentItem(itemStack, toolType);
                UpdateStatusEffectParticle(_particleStatusEffects);
                SetBurningParticle(_isBurning);
                UpdateArmor();
                _playerView.SetLight(_prevLightColor);
                SetPlayerModelSkin();
                Enabled = true;
            }


            _playerView.SetFieldOfView(setDefaultFieldOfView ? 60 : _options.FieldOfView);
            if (createCamera)
            {
                _playerView.TransformChanged += PlayerViewOnTransformChanged;
                _playerView.CameraPositionChange += PlayerViewOnCameraPositionChanged;
                _playerView.AnimationBlockHit += PlayerViewOnAnimationBlockHit;
                _playerView.PlayStepSound += PlayStepSound;
                _playerView.Jumped += PlayerViewOnJumped;
                _playerView.Grounded += PlayerViewOnGrounded;
                _playerView.RangeWeaponCharged += PlayerViewOnRangeWeaponCharged;
                _playerView.ApplicationFocus += PlayerViewOnApplicationFocus;
            }
        }

        /// <summary>
        /// Reselecting the same slot only refreshes the displayed item, without raising
        /// CurrentItemUpdated.
        /// </summary>
        public void SetCurrentItemSlot(int value, bool hotbarClicked = false)
        {
            if (InventoryController.CurrentInventorySlot != value)
            {
                SelectInventoryItem(value, hotbarClicked);
            }
            else
            {
                DisplayCurrentItem(CurrentItem);
            }
        }

        /// <summary>
        /// Treats distance as a height and turns it into the launch speed sqrt(2 * h * -g). The
        /// default 1 with gravity -20 gives sqrt(40) ≈ 6.32 along direction.
        /// </summary>
        public void SetEntityImpulse(Vector3 direction, float distance = 1)
        {
            distance = Mathf.Sqrt(distance * 2 * -_toolsService.SetupProtocolSettings.GravityAcceleration);
            _player.Motion = distance * direction;
        }

        public void SetGameType(GameType gameType)
        {
            _gameType = gameType;
        }

        public void SetHandItemVisible(bool state)
        {
            _playerView.SetHandItemVisible(state);
            if (state)
            {
                CheckCurrentItemLightLevelChanged();
            }
        }

        public void SetHorizontalMovementMode()
        {
            _player.HorizontalMovementMode = _options.HorizontalMovementMode;
        }

        public void SetOptionsConditionForShadow(bool state)
        {
            _playerView.SetOptionsConditionForShadow(state);
        }

        public void SetPlayerModelSkin()
        {
            Texture texture = _skinService.GetSkinTextureBySkinProductId(_options.Skin);
            _playerView.SetPlayerModelSkin(texture);
        }

        public void SetPosition(Vector3 position)
        {
            _player.SetPositionAndBounds(position);
            _playerView.SetPosition(position);
        }

        public void SetRotation(int pitch, int yaw)
        {
            _player.Rotation = new Vector3(pitch, yaw);
            _playerView.Camera.Rotation = Quaternion.Euler(_player.Rotation);
        }

        /// <summary>
        /// Does nothing when the state is unchanged; sneaking halves speed.
        /// </summary>
        public void SetSneakMode(bool isSneakMode)
        {
            if (_player.IsSneaking == isSneakMode)
            {
                return;
            }

            _player.IsSneaking = isSneakMode;
            _sneakModifierMovementSpeed = isSneakMode ? 0.5f : 1f;
            UpdateSpeed();
            _playerView.WalkAnimation(_isWalk, isSneakMode);
        }

        public void SetThirdCameraDistance(int distance)
        {
            _playerView.SetThirdCameraDistance(distance);
        }

        public void ShowParticles()
        {
            _playerView.ShowParticles();
        }

        /// <summary>
        /// Keeps vertical motion, so a falling player keeps falling, and clears all movement
        /// inputs.
        /// </summary>
        public void Stop()
        {
            _player.Motion = new Vector3(0, _player.Motion.y, 0);
            SetStrafingAndForward(0, 0);
            FlyUp(false);
            FlyDown(false);
        }

        public void StopBubblesParticle()
        {
            _playerView.StopBubblesParticle();
        }

        public void StopDieAnimation()
        {
            _playerView.StopDieAnimation();
        }

        /// <summary>
        /// Restores full height before SetPositionAndBounds, so the bounds are rebuilt at normal
        /// size.
        /// </summary>
        public void StopFlying()
        {
            _playerView.RotateElytra(0);
            _player.SetNormalizedHeight(1f);
            _playerView.SetModelPitchAngle(0f);
            _player.IsElytraActivated = false;
            _player.SetPositionAndBounds(Position);
        }

        public void ThrowAnimation()
        {
            _playerView.AttackAnimation();
        }

        /// <summary>
        /// Releases the shot: restores speed and lets the view launch. The shot sound is played
        /// here only for a bow.
        /// </summary>
        public void TryToLaunchArrow()
        {
            _audioController.StopPullingBow();
            _bowModifierMovementSpeed = 1f;
            UpdateSpeed();
            _playerView.TryToLaunchArrow();
            if (IsHolding(BowItemId))
            {
                PlayRangeWeaponShot();
            }
        }

        public void PlayRangeWeaponShot()
        {
            _audioController.PlayRangeWeaponShot();
        }
        public void TwitchCamera()
        {
            _playerView.TwitchCamera();
        }

        /// <summary>
        /// Flight ends when the elytra is removed or broken while active.
        /// </summary>
        public void UpdateArmor()
        {
            _playerView.UpdateArmor(InventoryController.Inventory.ArmorInventory);
            _playerView.SetLight(_prevLightColor);

            if (!IsUnbrokenElytraEquipped && IsElytraActivated)
            {
                StopFlying();
            }
        }

        public void UpdateCamera()
        {
            _playerView.UpdateCamera();
        }

        /// <summary>
        /// Moves the configured FOV halfway toward the speed multiplier and adds the bow offset;
        /// dead players get the plain value. For example, FOV 70 with multiplier 1 and bow -10
        /// gives 60, and multiplier 2 without a bow gives 105.
        /// </summary>
        public void UpdateFOVUsingBowAndMovementFactor(float tweenDuration)
        {
            var fov = IsAlive ? (int)((_options.FieldOfView * (_movementSpeedMultiplier + 1f)) / 2 + _bowModifierFOV) : _options.FieldOfView;
            _playerView.SetFieldOfView(fov, tweenDuration);
        }

        /// <summary>
        /// When no nausea effect is stored, the out value is the type's default, and it is still
        /// passed to the view.
        /// </summary>
        public void UpdateNauseaEffect()
        {
            _player.StatusEffects.TryGetValue(pStatusEffectType.NAUSEA, out var statusEffect);
            _nauseaStatusEffectView.Update(statusEffect);
        }

        public void UpdateSkin()
        {
            _playerView.UpdateSkin();
            CheckCurrentItemLightLevelChanged();
            SetPlayerModelSkin();
        }

        /// <summary>
        /// Treats the list as the full current set of effects. Each entry replaces or adds the
        /// stored effect, stamped with the current tick. Stored types missing from the list are
        /// removed and returned. For example, stored {A, B} with incoming {B, C} leaves {B, C} and
        /// returns [A].
        /// </summary>
        public List<pStatusEffectType> UpdateStatusEffects(List<pStatusEffect> statusEffects)
        {
            UpdateStatusEffectParticle(statusEffects);

            for (var i = 0; i < statusEffects.Count; i++)
            {
                var statusEffect = new StatusEffect(statusEffects[i].level, statusEffects[i].ticks_left,
                    statusEffects[i].type, _toolsService.TimeController.Ticks);
                SLogger.Log(SLogger.LogComponents.Effects, () => $"UpdateStatusEffect: {statusEffect}");
                _player.StatusEffects[statusEffect.Type] = statusEffect;
            }

            var statusEffectForRemoval = _player.StatusEffects.Keys.ToList().Except(statusEffects.ConvertAll(x => x.type))
                .ToList();
            for (var i = 0; i < statusEffectForRemoval.Count; i++)
            {
                // Per-iteration copy, so the log lambda doesn't capture the changing loop
                // variable.
                var index = i;
                SLogger.Log(SLogger.LogComponents.Effects, () => $"RemoveStatusEffect: {_player.StatusEffects[statusEffectForRemoval[index]]}");
                _player.StatusEffects.Remove(statusEffectForRemoval[i]);
            }

            return statusEffectForRemoval;
        }

        #region IReleasable

        /// <summary>
        /// Releases the view here and returns the model and inventory controller for the caller to
        /// release. The inventory is cleared first, and the handlers this class added are detached.
        /// </summary>
        public IList<IReleasable> Release()
        {
            _playerViewFactory.Release(_playerView);
            _playerView = null;
            
            var releasables = new List<IReleasable>
            {
                _player
            };

            if (_inventoryController != null)
            {
                _inventoryController.Inventory.ClearAll();
                InventoryController.HotbarChanged -= InventoryControllerOnHotbarChanged;
                releasables.Add(_inventoryController);
            }

            CameraPositionChange = null;
            HealthChanged = null;
            HitTargetBlock = null;
            HotbarChanged = null;
            RangeWeaponCharged = null;
            TransformChanged = null;
            _toolsService.ProtocolSettingsInitialized -= ToolsServiceOnProtocolSettingsInitialized;
            _toolsService.TimeController.Tick -= TimeControllerOnTick;

            return releasables;
        }

        #endregion

        #region Event handlers

        private void InventoryControllerOnHotbarChanged(int[] hotBar)
        {
            HotbarChanged?.Invoke(hotBar);
        }

        private void PlayerOnHealthsChanged(int health)
        {
            OnHealthChanged(health);
        }

        private void PlayerViewOnAnimationBlockHit()
        {
            HitTargetBlock?.Invoke();
        }

        /// <summary>
        /// Losing focus stops movement, so held inputs don't keep the player moving.
        /// </summary>
        private void PlayerViewOnApplicationFocus(bool state)
        {
            if (!state)
            {
                Stop();
            }
        }

        private void PlayerViewOnCameraPositionChanged(Vector3 position)
        {
            CameraPositionChange?.Invoke(position);
        }

        /// <summary>
        /// Landing ends elytra flight.
        /// </summary>
        private void PlayerViewOnGrounded()
        {
            _audioController.PlayGrounded();
            if (!IsElytraActivated)
            {
                return;
            }

            StopFlying();
        }

        private void PlayerViewOnJumped()
        {
            _audioController.PlayJump();
        }

        private void PlayerViewOnRangeWeaponCharged(float strength)
        {
            RangeWeaponCharged?.Invoke(strength);
        }

        /// <summary>
        /// On entering a new block, this refreshes the light and records the feet and head block
        /// ids. In first person it also stops the walk animation in water, or restarts it when
        /// moving on land. Every move updates LookDirection and, during elytra flight, poses the
        /// model from the pitch before the move is re-raised.
        /// </summary>
        private void PlayerViewOnTransformChanged(PlayerMove move)
        {
            if (move.ChangedBlock)
            {
                CheckCurrentItemLightLevelChanged();
                _lastLowerBlockWithPlayer = _player.Map.GetBlockData(Vector3i.Unity2MapPosition(move.MoveData.WorldPosition)).Id;
                _lastUpperBlockWithPlayer = _player.Map.GetBlockData(HeadPosition3I).Id;
                
                if (_player.IsInWater)
                {
                    if (_playerView.PlayerCameraMode == PlayerViewMode.FirstPersonMode)
                    {
                        WalkAnimation(false);
                    }
                }
                else
                {
                    if (_playerView.PlayerCameraMode == PlayerViewMode.FirstPersonMode && _player.Moving && !IsWalk)
                    {
                        WalkAnimation(true);
                    }
                }
                
            }

            LookDirection = Camera.Forward;
            if (IsUnbrokenElytraEquipped && IsElytraActivated)
            {
                // Pitch 40 gives rotation 40, clamped 30, model pitch 120 and height |sin 30| =
                // 0.5; with an ElytraMaxRotationAngle of 60 the wings turn 20. DeltaAngle turns
                // pitch 350 into -10, so angles past 180 become negative.
                float rotation = Mathf.DeltaAngle(0f, move.MoveData.Pitch);
                float clampRotation = Mathf.Clamp(rotation * 0.75f, -90f, 90f);
                _playerView.SetModelPitchAngle(clampRotation + 90f);
                _player.SetNormalizedHeight(Mathf.Abs(Mathf.Sin(clampRotation * Mathf.Deg2Rad)));
                float angle = PlayerBody.ElytraMaxRotationAngle - Mathf.Clamp(rotation, 0f, PlayerBody.ElytraMaxRotationAngle);
                _playerView.RotateElytra(angle);
            }

            OnTransformChanged(move);
        }

        private void PlayStepSound(BlockMaterial blockMaterial)
        {
            _audioController.PlayStep(blockMaterial);
        }

        private void TimeControllerOnTick()
        {
            // Detaches itself once the countdown drops below 0.
            if (--_eatDelay < 0)
            {
                _toolsService.TimeController.Tick -= TimeControllerOnTick;
            }
        }

        /// <summary>
        /// Recomputes the squared ranges when the settings arrive after construction.
        /// </summary>
        private void ToolsServiceOnProtocolSettingsInitialized()
        {
            _interactionDistanceSqr = _toolsService.SetupProtocolSettings.InteractionDistance * _toolsService.SetupProtocolSettings.InteractionDistance;
            _maxHitDistanceSqr = _toolsService.SetupProtocolSettings.MaxHitDistance * _toolsService.SetupProtocolSettings.MaxHitDistance;
        }

        #endregion

        private void AddVelocity(float x, float y, float z)
        {
            _player.MovingEntityComponent.Motion += new Vector3(x, y, z);
        }

        private void DisplayCurrentItem(ItemStack itemStack, ToolType toolType = ToolType.None, bool force = false)
        {
            // Switching to an empty or non-food item ends eating first.
            if (IsEating && (itemStack.IsEmpty || !itemStack.Item.IsFood))
            {
                EatingStop();
            }

            _playerView.SetCurrentItem(itemStack, toolType, force);
            CheckCurrentItemLightLevelChanged();
        }

        private void OnHealthChanged(int health)
        {
            HealthChanged?.Invoke(health);
        }

        private void OnTransformChanged(PlayerMove move)
        {
            TransformChanged?.Invoke(move);
        }

        private void OnCurrentItemUpdated()
        {
            CurrentItemUpdated?.Invoke();
        }

        private void SetStrafingAndForward(float forward, float strafing)
        {
            // Inputs under 0.001 on both axes count as standing still and stop the walk animation.
            if (Mathf.Abs(forward) < 0.001f && Mathf.Abs(strafing) < 0.001f)
            {
                WalkAnimation(false);
            }
            else if (!IsWalk)
            {
                WalkAnimation(true);
            }

            _playerView.UpdateWalkAnimDirection(_player.IsMoveBackward);
            _player.MoveForward = forward;
            _player.MoveStrafing = strafing;
        }

        /// <summary>
        /// Speed 6.28 (ratio 1) while charging a bow (0.5) and sneaking (0.5) gives 0.25.
        /// </summary>
        private void UpdateSpeed()
        {
            _player.SpeedMultiplier =
                _movementSpeedMultiplier * _bowModifierMovementSpeed * _sneakModifierMovementSpeed * _eatingModifierMovementSpeed;
        }

        private void UpdateStatusEffectParticle(List<pStatusEffect> currentEffects)
        {
            // Remembers the list for SetCameraMode. A null or empty list stops the effect
            // particles; otherwise the view plays one blended color for them.
            _particleStatusEffects = currentEffects;
            if (currentEffects == null || currentEffects.Count == 0)
            {
                _playerView.StopStatusEffect();
                return;
            }

            _playerView.PlayStatusEffectWithColor(_playerView.CalcPotionLiquidColor(currentEffects));
        }

        private void WalkAnimation(bool state)
        {
            _isWalk = state;
            _playerView.WalkAnimation(_isWalk, _player.IsSneaking);
        }
    }
}
