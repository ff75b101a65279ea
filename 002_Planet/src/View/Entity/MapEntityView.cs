/*
 * Base view for entities placed on the map. Initialize sets id, position, rotation and server
 * position, then seeds the movement interpolator. Each Update pulls the next position from the
 * interpolator, derives velocity and walk animation speed from the step, and raises movement
 * start/complete and block-change events. MoveTo feeds server moves to the interpolator. The blob
 * shadow is shown only when every visibility flag is set. Release clears events and marks the view
 * destroyed, after which MoveTo and CheckVisibility do nothing.
 */
using System;
using Planet.Enums;
using Planet.Model.Common;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Network.Multiplayer;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenject;
using Zenjector;
using Zenjector.Interface;
using Vector3 = UnityEngine.Vector3;

namespace Planet.View.Entity
{
    public abstract class MapEntityView : EntityView, IMapEntityView
    {
        public event Action<IEntityView> MovementCompleted;

        public event Action<IMapEntityView, Vector3i> PositionChanged;

        protected const float VelocityThreshold = 0.1f;

        private const float WalkAnimSpeedModifier = 0.5f;

        [Inject]
        public virtual IShadowView ShadowView { get; set; }
        
        private readonly IEntityMovementInterpolator _movementInterpolator;

        private BlobShadowVisibilityConditions _currentBlobShadowVisibilityConditions;
        /// <summary>
        /// Subclasses return a delay in milliseconds before removal. The base value is zero.
        /// </summary>
        public virtual int DelayTimeBeforeRemoval
        {
            get { return 0; }
        }
        
        protected virtual GameObject BlobShadowProjector { get { return null; } }

        /// <summary>
        /// The shadow is active only when the flags equal All, so clearing any single condition
        /// hides it.
        /// </summary>
        public BlobShadowVisibilityConditions CurrentBlobShadowVisibilityConditions
        {
            get
            {
                return _currentBlobShadowVisibilityConditions;
            }

            set
            {
                _currentBlobShadowVisibilityConditions = value;
                ShadowView.SetShadowActive(BlobShadowProjector, _currentBlobShadowVisibilityConditions == BlobShadowVisibilityConditions.All);
            }
        }
        
        public bool IsDestroyed { get; private set; }
        public bool IsInitialized { get; protected set; }
        public bool IsVisible { get; private set; }

        protected MapEntityView(TestableGameObject obj, IMapEntity modelEntity,
            IUnityEventService unityEventService,
            IEntityMovementInterpolator movementInterpolator) :
            base(obj, modelEntity, unityEventService)
        {
            MapEntity = modelEntity;
            IsDestroyed = false;
            _movementInterpolator = movementInterpolator;
        }

        public IMapEntity MapEntity { get; private set; }
        public bool IsMoving { get; private set; }

        protected virtual MapPosition MapPosition
        {
            get { return new MapPosition(MapEntity.Position, MapEntity.Rotation); }
        }

        protected float WalkAnimationSpeed { get; private set; }

        /// <summary>
        /// Listeners receive the previous block position, and LastBlockPosition is updated
        /// afterwards.
        /// </summary>
        public void CheckPositionChange()
        {
            if (LastBlockPosition != MapEntity.Position3I)
            {
                OnPositionChanged(LastBlockPosition);
                LastBlockPosition = MapEntity.Position3I;
                SLogger.Log(SLogger.LogComponents.Mobs, () => "MapEntity Position changed - LastBlockPosition: " + LastBlockPosition + "; CurrentPosition: " + MapEntity.Position3I, false);
            }
        }

        /// <summary>
        /// The view is enabled only if its chunklet is near the player and either has a mesh or is
        /// entirely empty of blocks.
        /// </summary>
        public virtual void CheckVisibility()
        {
            if (IsDestroyed)
                return;
            var chunklet = MapEntity.Map.GetChunkletData(Chunklet.ToChunkletPosition(MapEntity.Position3I));
            Enabled = chunklet.NearPlayer && (!chunklet.IsMeshEmpty || chunklet.IsAllBLocksEmpty);
        }

        /// <summary>
        /// The transform and model get the position before SetRotation and OnMovementCompleted.
        /// LastBlockPosition is seeded so the first CheckPositionChange only fires on a real block
        /// change. IsInitialized is set last, so MoveTo refuses moves until this method has run.
        /// </summary>
        public virtual void Initialize(protocol.pMapEntity mapEntity)
        {
            MapEntity.Id = mapEntity.entity_id;

            var mapPosition = new MapPosition(mapEntity.position);
            Obj.Transform.Position = mapPosition.WorldPosition;
            MapEntity.SetPositionAndBounds(mapPosition.WorldPosition);
            SetRotation(mapPosition.Rotation);
            OnMovementCompleted();
            MapEntity.SetServerPosition(mapEntity.position);
            LastBlockPosition = MapEntity.Position3I;
            InitializeMovement(MapEntity.Position, MapEntity.Rotation);
            IsInitialized = true;
            // This adds the NotInvisibilityEffect condition to whatever flags are already set.
            CurrentBlobShadowVisibilityConditions = CurrentBlobShadowVisibilityConditions | BlobShadowVisibilityConditions.NotInvisibilityEffect;
        }

        protected void InitializeMovement(UnityEngine.Vector3 position, UnityEngine.Vector3 rotation)
        {
            _movementInterpolator.Initialize(position, rotation);
        }

        public abstract void SetColor(UnityEngine.Color color);

        /// <summary>
        /// A move is refused before Initialize, after Release, or when the interpolator rejects it.
        /// The server position is updated only for accepted moves.
        /// </summary>
        public virtual bool MoveTo(EntityMove move)
        {
            if (!IsInitialized || IsDestroyed || !_movementInterpolator.AddMove(move))
                return false;
            MapEntity.SetServerPosition(move.WorldPosition);
            return true;
        }

        public void SetInLookDistanceShadow(bool state)
        {
            if (state)
            {
                CurrentBlobShadowVisibilityConditions = CurrentBlobShadowVisibilityConditions | BlobShadowVisibilityConditions.InLookDistance;
            }
            else
            {
                CurrentBlobShadowVisibilityConditions = CurrentBlobShadowVisibilityConditions & ~BlobShadowVisibilityConditions.InLookDistance;
            }
        }

        public void SetOptionsConditionForShadow(bool state)
        {
            if (state)
            {
                CurrentBlobShadowVisibilityConditions = CurrentBlobShadowVisibilityConditions | BlobShadowVisibilityConditions.EnableInOptions;
            }
            else
            {
                CurrentBlobShadowVisibilityConditions = CurrentBlobShadowVisibilityConditions & ~BlobShadowVisibilityConditions.EnableInOptions;
            }
        }

        public virtual void UpdateEntityInfo(protocol.pMapEntity mapEntity)
        {
        }

        public virtual void VisualizeDamage(UnityEngine.Color color)
        {
        }

        /// <summary>
        /// The first call clears both events, dropping every subscriber. A repeated call logs an
        /// error and still runs base.Release.
        /// </summary>
        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            if (!IsDestroyed)
            {
                IsInitialized = false;
                PositionChanged = null;
                IsDestroyed = true;
                MovementCompleted = null;
            }
            else
            {
                SLogger.LogError("This shouldn't happen! [MapEntityView.Release]");
            }
            return base.Release();
        }

        protected virtual void OnMovementCompleted()
        {
            if (MovementCompleted != null)
                MovementCompleted(this);
        }

        protected virtual void OnMovementStarted()
        {
        }

        /// <summary>
        /// Velocity uses the model position before it is overwritten, so the update order matters.
        /// When the previous animation speed exceeds the new one by more than 0.3, the speed decays
        /// by 0.7 per frame instead of dropping at once. Example: previous 2 and new 1 give 1.4,
        /// then 0.98, then the new value 1 with its direction sign.
        /// </summary>
        protected void SetPositionAndCalcVelocity(Vector3 newPosition)
        {
            Velocity = (newPosition - MapEntity.Position)/ Time.deltaTime;
            var anim = IsMoveBackward(Velocity) ? -1 : 1;
            var animSpeed = Velocity.magnitude * WalkAnimSpeedModifier;
            WalkAnimationSpeed = MathU.Abs(WalkAnimationSpeed) - animSpeed > 0.3 ? WalkAnimationSpeed * 0.7f : animSpeed * anim;
            MapEntity.SetPositionAndBounds(newPosition);
            Obj.Transform.Position = newPosition;
        }

        protected virtual void SetRotation(Vector3 eulerAngles)
        {
            MapEntity.Rotation = eulerAngles;
            Obj.Transform.Rotation = Quaternion.Euler(eulerAngles);
        }

        /// <summary>
        /// Block position from the last CheckPositionChange, used to detect when the entity crosses
        /// into another block.
        /// </summary>
        protected Vector3i LastBlockPosition;
        protected Vector3 Velocity;

        /// <summary>
        /// Movement start and stop are detected by comparing against the previous frame. A stop
        /// resets velocity and walk speed and raises MovementCompleted. A start calls
        /// OnMovementStarted after the first step has been applied.
        /// </summary>
        protected override void UnityEventServiceOnUpdate()
        {
            var lastMovingState = IsMoving;
            var position = MapPosition;
            IsMoving = _movementInterpolator.TryGetNextPosition(ref position);
            if (IsMoving)
            {
                UpdatePositionAndRotation(position);
                if (!lastMovingState) OnMovementStarted();
            }
            else if (lastMovingState)
            {
                Velocity = Vector3.zero;
                WalkAnimationSpeed = 0;
                OnMovementCompleted();
            }
        }
        
        private void UpdatePositionAndRotation(MapPosition mapPosition)
        {
            SetPositionAndCalcVelocity(mapPosition.WorldPosition);
            SetRotation(mapPosition.Rotation);
            CheckPositionChange();
        }

        protected virtual void VisibilityCheckerOnInvisible()
        {
            IsVisible = false;
        }

        protected virtual void VisibilityCheckerOnVisible()
        {
            IsVisible = true;
        }

        /// <summary>
        /// The horizontal velocity is rotated by the entity's yaw. A negative dot product with
        /// Vector2.up counts as moving backward.
        /// </summary>
        private bool IsMoveBackward(Vector3 velocity)
        {
            var normalizedVelocity = new Vector2(velocity.x, velocity.z).normalized;
            normalizedVelocity = normalizedVelocity.Rotate(MapPosition.Rotation.y);
            var dotProduct = Vector2.Dot(Vector2.up, normalizedVelocity);
            return dotProduct < 0;
        }

        private void OnPositionChanged(Vector3i lastPosition)
        {
            if (PositionChanged != null)
                PositionChanged(this, lastPosition);
        }
    }
}
