/*
 * Base for single-player entities: it keeps position and chunk position and forwards movement
 * state to a MovingEntityComponent. Enable subscribes to the time controller's Tick, which calls
 * OnEntityUpdate while Enabled; Disable and Release unsubscribe, and SetActive maps to them. The
 * default update takes position from the bounding box and raises TransformChanged when position or
 * yaw changed and the chunk is loaded. Position, motion, rotation, ground flag and fall distance
 * round-trip through NBT.
 */
using System;
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Service.Singleplayer;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;
using Extensions = Planet.Tools.Extensions.Extensions;

namespace Planet.Model.Singleplayer.Entity
{
    public abstract class SingleplayerEntity : Planet.Model.Entity.Entity, ISingleplayerEntity
    {
        protected readonly IToolsService ToolsService;

        /// <summary>
        /// Wall-clock milliseconds of the last allowed move event.
        /// </summary>
        private long _lastMoveTime;
        /// <summary>
        /// Last position and yaw reported through TransformChanged; both start at zero.
        /// </summary>
        private Vector3 _lastSentPosition;
        private float _lastSentRotationY;

        protected float MoveSpeed = 0.7f;

        protected IMovingEntityComponent MovingEntityComponent;

        protected SingleplayerEntity(IMap map, IToolsService toolsService)
            : base(map)
        {
            ToolsService = toolsService;
            // Each entity owns its movement component; the motion, collision and medium properties
            // below forward to it.
            MovingEntityComponent = new MovingEntityComponent(this, map, toolsService);
        }

        public event Action<ISingleplayerEntity, long> Destroy;
        public event Action<long, Vector3, Vector3, float, float> TransformChanged;

        public abstract EntityType EntityType { get; }

        public override Vector3 Position
        {
            get { return base.Position; }
            set
            {
                base.Position = value;
                // Every set also recomputes ChunkPosition from the map-space position.
                ChunkPosition = Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(value));
            }
        }

        public Vector2i ChunkPosition { get; set; }

        public virtual bool CanBeCollidedWith => false;

        public virtual bool CanBePushed => false;

        public bool IsNeedToRemove { get; set; }

        public float FallDistance
        {
            get { return MovingEntityComponent.FallDistance; }
            set { MovingEntityComponent.FallDistance = value; }
        }

        public virtual bool IsActive { get; protected set; }

        public bool IsCollidedHorizontally => MovingEntityComponent.IsCollidedHorizontally;

        public bool IsCollidedVertically => MovingEntityComponent.IsCollidedVertically;

        public bool IsGrounded => MovingEntityComponent.IsGrounded;

        public bool IsInLava => MovingEntityComponent.IsInLava;

        public bool IsFlammable => MovingEntityComponent.IsFlammable;

        public bool IsInWater => MovingEntityComponent.IsInWater;

        public bool IsJumping { get; set; }

        public bool IsMoveBackward => MovingEntityComponent.IsMoveBackward;

        public bool IsMoveDown { get; set; }

        public virtual bool IsOnLadder => MovingEntityComponent.IsOnLadder;

        public bool IsVisible { get; set; }

        public Vector3 Motion
        {
            get { return MovingEntityComponent.Motion; }
            set { MovingEntityComponent.Motion = value; }
        }

        public float MoveForward { get; set; }
        public float MoveStrafing { get; set; }

        public bool NoClip
        {
            get { return MovingEntityComponent.NoClip; }
            set { MovingEntityComponent.NoClip = value; }
        }

        public int SafeDistance => MovingEntityComponent.SafeDistance;

        public virtual int SearchRange => 16;

        public pMapEntityType SingleplayerEntityType { get; set; }

        public virtual IList<IReleasable> Release()
        {
            // Clearing both events drops all subscribers of a released entity.
            TransformChanged = null;
            Destroy = null;

            // Also unsubscribes here, so Release is enough even without a prior Disable.
            ToolsService.TimeController.Tick -= TimeControllerOnTick;

            // New empty list; subclasses add their own releasables to it.
            return new List<IReleasable>();
        }

        public virtual void AddVelocity(Vector3 velocity)
        {
            MovingEntityComponent.Motion += velocity;
        }

        public bool CheckMoveEventPeriod()
        {
            // Uses wall-clock time, not game ticks. With a 100 ms interval and the last event at
            // 1000, a call at 1050 returns false and one at 1100 returns true. The timestamp moves
            // only on true.
            var res = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond - _lastMoveTime >=
                      ToolsService.SetupProtocolSettings.EntityMovesIntervalMilliseconds;
            if (res)
                _lastMoveTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;

            return res;
        }

        public virtual void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
        }

        public virtual void Disable()
        {
            // SetActive calls Enable and Disable only on a real change of IsActive, which keeps
            // the tick subscription single.
            Enabled = false;

            ToolsService.TimeController.Tick -= TimeControllerOnTick;
        }

        public virtual void Enable()
        {
            Enabled = true;

            ToolsService.TimeController.Tick += TimeControllerOnTick;
        }

        public float GetDistanceSqr(float x, float y, float z)
        {
            // Squared distance skips the square root; compare it with squared ranges.
            var d0 = Position.x - x;
            var d1 = Position.y - y;
            var d2 = Position.z - z;
            return d0 * d0 + d1 * d1 + d2 * d2;
        }

        public float GetDistanceSqrToEntity(ISingleplayerEntity entity)
        {
            var d0 = Position.x - entity.Position.x;
            var d1 = Position.y - entity.Position.y;
            var d2 = Position.z - entity.Position.z;
            return d0 * d0 + d1 * d1 + d2 * d2;
        }

        public virtual int GetMaxRequiredSpawnLight()
        {
            return 15;
        }

        public virtual int GetMinRequiredSpawnLight()
        {
            return 0;
        }

        public virtual void Initialize(long id, Vector3 position, float yaw, pMapEntityType mapEntityType)
        {
            HalfWidth = Width * 0.5f;
            IsGravity = true;
            Id = id;
            SingleplayerEntityType = mapEntityType;
            SetPositionAndBounds(position);
            // Rotation holds only yaw, about the up axis.
            Rotation = Vector3.up * yaw;
        }

        public virtual void LoadEntity(NbtCompound entityTag)
        {
            SetPositionAndBounds(entityTag.Get<NbtList>("Pos").ToVector3());
            Motion = entityTag.Get<NbtList>("Motion").ToVector3();
            Rotation = entityTag.Get<NbtList>("Rotation").ToVector2();

            // FallDistance is optional on load; if it is absent, the current value stays.
            if (entityTag.Tags.Exists(t => t.Query<NbtFloat>("/FallDistance") != null))
                FallDistance = entityTag.Get<NbtFloat>("FallDistance").Value;
            // Reads the "OnGround" byte into IsGravity, the same field WriteEntity stores under
            // that name.
            IsGravity = entityTag.Get<NbtByte>("OnGround").Value == 1;

            // A fresh id is taken, since the saved "Id" tag holds the type name, not a number.
            Id = MapEntityIdGenerator.NextId;
        }

        public virtual void Move(Vector2 position)
        {
        }

        public virtual bool NeedToBeSave()
        {
            return true;
        }

        public virtual void SetActive(bool isActive)
        {
            if (isActive != IsActive)
            {
                IsActive = isActive;

                if (IsActive)
                    Enable();
                else
                    Disable();
            }
        }

        public virtual void SetPosition(Vector3 worldPosition)
        {
            SetPositionAndBounds(worldPosition);
        }

        public virtual void Stop()
        {
        }

        public virtual void WriteEntity(NbtCompound nbtCompound)
        {
            nbtCompound.Tags.Add(new NbtList("Pos",
                Extensions.ToNbtList(Position.x, Position.y, Position.z).Tags, NbtTagType.Float));
            nbtCompound.Tags.Add(new NbtList("Motion",
                Extensions.ToNbtList(Motion.x, Motion.y, Motion.z).Tags, NbtTagType.Float));
            nbtCompound.Tags.Add(new NbtList("Rotation",
                Extensions.ToNbtList(Rotation.x, Rotation.y).Tags, NbtTagType.Float));

            nbtCompound.Tags.Add(new NbtByte("OnGround", (byte) (IsGravity ? 1 : 0)));
            nbtCompound.Tags.Add(new NbtFloat("FallDistance", FallDistance));

            // "Id" stores the entity type name.
            nbtCompound.Tags.Add(new NbtString("Id", EntityType.ToString()));
        }

        private void TimeControllerOnTick()
        {
            // Skips updates while the entity is not Enabled.
            if (Enabled)
                OnEntityUpdate();
        }

        /// <summary>
        /// isSurvival is ignored here and the call forwards to the four-argument Initialize.
        /// </summary>
        public virtual void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            Initialize(id, position, rotation, mapEntityType);
        }

        protected void CheckPositionChange()
        {
            // Position becomes the bottom centre of the bounding box.
            var newPosition = new Vector3(BoundingBox.center.x, BoundingBox.min.y, BoundingBox.center.z);
            Position = newPosition;

            // Yaw changes smaller than 0.01 do not count; any position difference under EqualTo
            // does.
            if (!_lastSentPosition.EqualTo(newPosition) || MathU.Abs(Rotation.y - _lastSentRotationY) >= 0.01f)
            {
                // While the chunk is absent the last-sent values stay, so the change is reported
                // once the chunk is present.
                if (!Map.IsChunkPresent(ChunkPosition))
                    return;
                // Angles are cut to int, so yaw 89.7 is sent as 89.
                OnTransformChanged(_lastSentPosition, newPosition, (int) Rotation.y, (int) Rotation.x);
                _lastSentPosition = newPosition;
                _lastSentRotationY = Rotation.y;
            }
        }

        protected virtual void OnDestroy(long attackerId = long.MinValue)
        {
            // Does nothing without subscribers.
            if (Destroy != null)
                Destroy(this, attackerId);
        }

        protected virtual void OnEntityUpdate()
        {
            CheckPositionChange();
        }

        private void OnTransformChanged(Vector3 prevPosition, Vector3 currentPosition, int yaw, int pitch)
        {
            if (TransformChanged != null)
                TransformChanged(Id, prevPosition, currentPosition, yaw, pitch);
        }
    }
}
