using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Options;
using Planet.Model.StatusEffects;
using Planet.Service.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;
using BlockMaterial = Planet.Model.Map.Block.Material.BlockMaterial;

namespace Planet.Model.Network.Multiplayer
{
    /// <summary>
    /// The local player, whose moves the client sends to the server: a 0.6 × 1.8 box moved through the map by its moving component, with the
    /// vitals, input state and status effects the controllers and views read. Health changes are
    /// reported through HealthsChanged, damage through Damaged as well.
    /// </summary>
    public class Player : Model.Entity.Entity, IPlayer
    {
        /// <summary>
        /// The largest multiplier walking speed reaches (the creative game mode's); flying up and
        /// down goes at the jump velocity times it.
        /// </summary>
        public const float MaxWalkSpeedMultiplier = 2f;
        public const int MaxFoodPoints = 20;
        public const int MaxHealth = 20;

        private const float DefaultHeight = 1.8f;
        private const float DefaultWidth = 0.6f;
        /// <summary>
        /// Eyes sit at 0.9 of the body height, 1.62 for a standing player.
        /// </summary>
        private const float EyeHeightFactor = 0.9f;
        private const float LandMovementBase = 0.1f;
        private const byte CactusId = 81;
        private const byte PortalId = 90;
        private const byte VinesId = 106;

        private readonly IAccount _account;
        private int _health = MaxHealth;
        private float _normalizedHeight = 1f;

        public Player(IMap map, IToolsService toolsService, IAccount account) : base(map)
        {
            _account = account;
            MovingEntityComponent = new MovingEntityComponent(this, map, toolsService);
            FoodPoints = MaxFoodPoints;
            SpeedMultiplier = 1f;
            GameModeSpeedMultiplier = 1f;
            MaxJumpHeight = GameConstants.DefaultMaxJumpHeight;
            IsGravity = true;
            Enabled = true;
        }

        public event Action Damaged;
        public event Action<int> HealthsChanged;

        public short BodyContactsData { get; set; }

        public Vector2i ChunkPosition => Chunk.ToChunkPosition(Position3I);

        public int CurrentAttackTicks { get; set; }

        public int FoodPoints { get; set; }

        public float GameModeSpeedMultiplier { get; set; }

        public int Health
        {
            get { return _health; }
            set
            {
                if (_health == value)
                    return;
                _health = value;
                HealthsChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// Full height while standing; a gliding body shrinks with its pitch but never gets lower
        /// than it is wide.
        /// </summary>
        public override float Height => Mathf.Max(DefaultWidth, DefaultHeight * _normalizedHeight);

        public bool HorizontalMovementMode { get; set; }

        /// <summary>
        /// The logged-in account's id: the id the server knows the player by (room owner, renter,
        /// source of its actions).
        /// </summary>
        public override long Id => _account.PlayerId;

        public bool InBattle { get; set; }

        public bool IsAlive => Health > 0;

        public bool IsBoundingBoxInLava => IsMaterialInBox(BlockMaterial.Lava);

        public bool IsCollidedHorizontally => MovingEntityComponent.IsCollidedHorizontally;

        public bool IsCollidedVertically => MovingEntityComponent.IsCollidedVertically;

        /// <summary>
        /// A cactus next to or under the box, within 0.01 of its sides.
        /// </summary>
        public bool IsCollidedWithCactus
        {
            get
            {
                var box = BoundingBox;
                box.Expand(new Vector3(0.02f, 0.02f, 0.02f));
                return IsBlockInBox(box, CactusId);
            }
        }

        public bool IsDigging { get; set; }

        public bool IsEating { get; set; }

        public bool IsElytraActivated { get; set; }

        public bool IsFlammable => MovingEntityComponent.IsFlammable;

        public bool IsFoodPoisoned => StatusEffects.ContainsKey(pStatusEffectType.HUNGER);

        public bool IsGrounded => MovingEntityComponent.IsGrounded;

        public bool IsHeadInLava => HeadMaterial == BlockMaterial.Lava;

        public bool IsHeadInWater => HeadMaterial == BlockMaterial.Water;

        public bool IsHungry => FoodPoints < MaxFoodPoints;

        public bool IsInLava => MovingEntityComponent.IsInLava;

        public bool IsInPortal => Map.GetBlockData(Position3I).Id == PortalId;

        public bool IsInSpawnZone
        {
            get
            {
                var chunk = Map?.GetChunk(ChunkPosition);
                return chunk != null && chunk.RentStatus == ChunkRentStatus.SpawnZone;
            }
        }

        public bool IsInWater => MovingEntityComponent.IsInWater;

        public bool IsJumping { get; set; }

        public bool IsMoveBackward => MovingEntityComponent.IsMoveBackward;

        public bool IsMoveDown { get; set; }

        public bool IsOnLadderOrOnVines =>
            MovingEntityComponent.IsOnLadder || Map.GetBlockData(Position3I).Id == VinesId;

        public bool IsPoisoned => StatusEffects.ContainsKey(pStatusEffectType.POISON);

        public bool IsSneaking { get; set; }

        public float JumpVelocity { get; set; }

        /// <summary>
        /// Ground acceleration: the base 0.1 times the player's speed and its game mode's.
        /// </summary>
        public float LandMovementFactor => LandMovementBase * SpeedMultiplier * GameModeSpeedMultiplier;

        public short LastSentBodyContacts { get; set; }

        public float MaxJumpHeight { get; set; }

        public int MinTimeBetweenMoveActionMilliseconds { get; set; }

        public Vector3 Motion
        {
            get { return MovingEntityComponent.Motion; }
            set { MovingEntityComponent.Motion = value; }
        }

        public float MoveForward { get; set; }

        public float MoveStrafing { get; set; }

        public bool Moving => Mathf.Abs(MoveForward) >= 0.01f || Mathf.Abs(MoveStrafing) >= 0.01f;

        public IMovingEntityComponent MovingEntityComponent { get; }

        public Vector3 NextPosition
        {
            get { return MovingEntityComponent.NextPosition; }
            set { MovingEntityComponent.NextPosition = value; }
        }

        public bool RangeWeaponIsCharging { get; set; }

        public float SpeedMultiplier { get; set; }

        public Dictionary<pStatusEffectType, StatusEffect> StatusEffects { get; } =
            new Dictionary<pStatusEffectType, StatusEffect>();

        public bool TryingToShootWithCrossbow { get; set; }

        public override float Width => DefaultWidth;

        private BlockMaterial HeadMaterial
        {
            get
            {
                var eyeY = Mathf.FloorToInt(Position.y + Height * EyeHeightFactor);
                return Map.GetBlockMaterial(Position3I.X, eyeY, Position3I.Z);
            }
        }

        public void Damage(int damage)
        {
            Health = Mathf.Max(0, Health - damage);
            Damaged?.Invoke();
        }

        /// <summary>
        /// The block under the feet; a box resting on a slab stands on the slab itself.
        /// </summary>
        public BlockData GetBlockStandingOn()
        {
            return Map.GetBlockData(Mathf.FloorToInt(Position.x), Mathf.FloorToInt(BoundingBox.min.y - 0.01f),
                Mathf.FloorToInt(Position.z));
        }

        public void MoveEntity(Vector3 moveVector)
        {
            MovingEntityComponent.MoveEntity(moveVector);
        }

        public IList<IReleasable> Release()
        {
            Damaged = null;
            HealthsChanged = null;
            StatusEffects.Clear();
            return null;
        }

        /// <summary>
        /// Scales the body height, 1 being a standing player; the box is rebuilt by the next
        /// SetPositionAndBounds.
        /// </summary>
        public void SetNormalizedHeight(float value)
        {
            _normalizedHeight = value;
        }

        /// <summary>
        /// Writes the value bit of each contact (see BodyContactValueMask); water and head in
        /// water are only tested again when checkInWater is set and keep their last value
        /// otherwise.
        /// </summary>
        public void UpdateBodyContactsData(bool checkInWater)
        {
            var data = BodyContactsData;
            data = SetContact(data, BodyContactValueMask.InLava, IsInLava);
            if (checkInWater)
            {
                data = SetContact(data, BodyContactValueMask.InWater, IsInWater);
                data = SetContact(data, BodyContactValueMask.HeadInWater, IsHeadInWater);
            }
            data = SetContact(data, BodyContactValueMask.InFire, IsMaterialInBox(BlockMaterial.Fire));
            data = SetContact(data, BodyContactValueMask.TouchesCactus, IsCollidedWithCactus);
            data = SetContact(data, BodyContactValueMask.Walled, IsCollidedHorizontally);
            BodyContactsData = data;
        }

        private static short SetContact(short data, BodyContactValueMask contact, bool value)
        {
            return value ? (short) (data | (short) contact) : (short) (data & ~(short) contact);
        }

        private bool IsBlockInBox(Bounds box, byte blockId)
        {
            var min = Vector3i.Unity2MapPosition(box.min);
            var max = Vector3i.Unity2MapPosition(box.max);
            for (var x = min.X; x <= max.X; x++)
                for (var y = min.Y; y <= max.Y; y++)
                    for (var z = min.Z; z <= max.Z; z++)
                        if (Map.GetBlockData(x, y, z).Id == blockId)
                            return true;
            return false;
        }

        private bool IsMaterialInBox(BlockMaterial material)
        {
            var min = Vector3i.Unity2MapPosition(BoundingBox.min);
            var max = Vector3i.Unity2MapPosition(BoundingBox.max);
            for (var x = min.X; x <= max.X; x++)
                for (var y = min.Y; y <= max.Y; y++)
                    for (var z = min.Z; z <= max.Z; z++)
                        if (Map.GetBlockMaterial(x, y, z) == material)
                            return true;
            return false;
        }
    }
}
