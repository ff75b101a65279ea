/*
 * Advances a projectile one tick per Move call and resolves what it hits. Initialize binds the
 * owner, max speed and start position and sets gravity; a Shoot overload then sets the velocity.
 * Each Move computes the new position, ray-casts the segment from the owner's current position to
 * it and moves the owner. It then handles entity hits, sticking in a block, or removal near stub
 * blocks. Subclasses change the path, rotation and stuck rule through the virtual members.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Collision;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Survival;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Entity
{
    public class MovingProjectileEntityComponent : IMovingProjectileEntityComponent
    {
        /// <summary>
        /// Default per-tick acceleration; in CalculatePosition it gives a drop of 0.08·t²/2.
        /// </summary>
        public static readonly Vector3 GravityAcceleration = new Vector3(0.0F, -0.08F, 0.0F);

        private readonly ISingleplayerCollisionEntityService _collisionEntityService;
        
        private readonly IToolsService _toolsService;
        
        private readonly IEntityInteractionService _entityInteractionService;

        private readonly IEntityPhysicsService _entityPhysicsService;

        private readonly IMap _map;

        private readonly IProcessEventService _processEventService;
        
        /// <summary>
        /// Scales the Shoot(Vector3) direction and is the speed IsFast compares against.
        /// </summary>
        private float _maxVelocity;

        /// <summary>
        /// Set by Initialize; Move, Shoot(Vector3) and SetRotation all dereference it, so
        /// Initialize must run first.
        /// </summary>
        protected ISingleplayerProjectileEntity Owner;

        public MovingProjectileEntityComponent(
            IEntityPhysicsService entityPhysicsService,
            IProcessEventService processEventService,
            IEntityInteractionService entityInteractionService,
            IMap map,
            ISingleplayerCollisionEntityService collisionEntityService,
            IToolsService toolsService)
        {
            _entityPhysicsService = entityPhysicsService;
            _processEventService = processEventService;
            _entityInteractionService = entityInteractionService;
            _map = map;
            _collisionEntityService = collisionEntityService;
            _toolsService = toolsService;
        }

        public event Action<ISingleplayerEntity> HitEntity;

        public Vector3 CurrentPos { get; private set; }

        public Vector3 CurrentVelocity { get; protected set; }

        public bool IsFast
        {
            // True while speed is within 0.1 of the max velocity given to Initialize.
            get { return MathU.Approximately(CurrentVelocity.magnitude, _maxVelocity, 0.1f); }
        }

        public bool IsStuck { get; private set; }

        /// <summary>
        /// Float because a stuck hit rewinds it by a fraction of a tick.
        /// </summary>
        public float TicksSinceShot { get; private set; }

        public Vector3 Acceleration { get; protected set; }

        protected virtual bool CanHitEntity { get { return true; } }

        protected Vector3 InitVelocity { get; private set; }

        protected Vector3 InitWorldPosition { get; set; }

        /// <summary>
        /// isStuck lets a projectile start out stuck, in which case Move does nothing.
        /// </summary>
        public void Initialize(ISingleplayerProjectileEntity owner, float maxVelocity, bool isStuck = false)
        {
            Owner = owner;
            _maxVelocity = maxVelocity;
            IsStuck = isStuck;
            InitWorldPosition = Owner.Position;
            Acceleration = GravityAcceleration;
        }

        public void Move()
        {
            // A stuck projectile never moves again.
            if (IsStuck)
                return;
            TicksSinceShot++;

            CurrentPos = CalculatePosition();

            // Faces along the segment from the current position to the new one.
            var nextRotation = Quaternion.LookRotation(CurrentPos - Owner.Position).eulerAngles;
            SetRotation(nextRotation);

            var ray = new Ray(Owner.Position, (CurrentPos - Owner.Position).normalized);
            float distance = (CurrentPos - Owner.Position).magnitude;
            bool isHitEntity;
            // A non-null hitPoint marks a hit on the segment; whether that makes the projectile
            // stuck is left to CheckIfStuck.
            Vector3? hitPoint = _entityInteractionService.ProjectileEntityCheckIntersection(
                Owner.Id, Owner.SourceEntityId, ray, distance, out isHitEntity);
            IsStuck = CheckIfStuck(hitPoint, isHitEntity);

            var stubHit = false;
            // On a stuck hit the position snaps to the hit point and the tick count drops by the
            // share of the segment travelled to it: with a segment of 2.0 and a hit 0.5 from the
            // owner, ticks drop by 0.25.
            if (IsStuck)
            {
                CurrentPos = hitPoint.Value;
                float delta = (Owner.Position - hitPoint.Value).magnitude;
                TicksSinceShot -= delta / distance;
            }
	        // Box around the old and new positions padded by one unit each way, used both for the
	        // stub-block check and the entity search.
	        Vector3 min = Vector3.Min(CurrentPos, Owner.Position) - Vector3.one;
	        Vector3 max = Vector3.Max(CurrentPos, Owner.Position) + Vector3.one;
	        var entitiesAABB = new Bounds();
	        entitiesAABB.SetMinMax(min, max);
	        List<Bounds> blockAABBsStub = _map.GetCollidingBoundingBoxes(entitiesAABB);
	        if (blockAABBsStub.Count > 0)
	        {
		        foreach (Bounds bounds in blockAABBsStub)
		        {
			        // Any block box in it whose block is a stub flags the tick; the flag only
			        // matters when the projectile is not stuck.
			        if (_map.GetBlockData(Vector3i.Unity2MapPosition(bounds.center)).IsStub)
			        {
				        stubHit = true;
				        break;
			        }
		        }
	        }

            // The owner moves to CurrentPos before the entity check and the stuck handling, so the
            // event built below carries the new position.
            Owner.SetPositionAndBounds(CurrentPos);
            Owner.SetServerPosition(CurrentPos);
            _entityPhysicsService.ChangePositionEntityProcess(Owner);
            
            // An entity hit removes the projectile and ends the tick, skipping the stuck event.
            if (CanHitEntity && CheckEntityHit(entitiesAABB, ray, distance))
                return;

            // A stuck projectile broadcasts its final position in chunk-local coordinates with its
            // yaw and pitch; it is removed as well when the stuck hit was an entity.
            if (IsStuck)
            {
                var pitch = Owner.Rotation.x;
                var yaw = Owner.Rotation.y;
                Vector3 localPos = Chunk.ToLocalPosition(Owner.ChunkPosition, Owner.Position);
                MapEntityUpdatedEvent stuckMessage = EventServiceFactory.CreateMapEntityUpdatedEvent(
                    Owner.Id,
                    Owner.EntityType.ToPType(),
                    Owner.ChunkPosition,
                    localPos, 
                    yaw, 
                    pitch, 
                    false,
					_toolsService.TimeController.ServerTimeMilliseconds);
                EventServiceFactory.SpecifyProjectileEntity(stuckMessage, Owner);
                _processEventService.ProcessMapEntityUpdatedEvent(stuckMessage);
                if (isHitEntity)
                    _entityPhysicsService.RemoveEntity(Owner.Id, true);
            }
            else if (blockAABBsStub.Count > 0 & stubHit)
            {
                _entityPhysicsService.RemoveEntity(Owner.Id, true);
            }
        }

        /// <summary>
        /// Resumes flight from an explicit state; velocity is not scaled by the max velocity, and
        /// ticks sets where the tick count continues.
        /// </summary>
        public void Shoot(Vector3 initPos, Vector3 velocity, float ticks)
        {
            InitVelocity = velocity;
            CurrentPos = initPos;
            CurrentVelocity = velocity;
            TicksSinceShot = ticks;
        }

        /// <summary>
        /// velocity acts as a direction scaled by the max velocity: (0,0,1) with max 1.5 gives 1.5
        /// per tick.
        /// </summary>
        public virtual void Shoot(Vector3 velocity)
        {
            CurrentPos = Owner.Position;
            CurrentVelocity = InitVelocity = velocity * _maxVelocity;
        }

        /// <summary>
        /// Closed-form ballistic path from the Initialize position, P0 + V·t + A·t²/2: with
        /// V=(1,0,0), default gravity and t=2 the position is P0 + (2, -0.16, 0).
        /// </summary>
        protected virtual Vector3 CalculatePosition()
        {
            return InitWorldPosition + InitVelocity * TicksSinceShot
                + Acceleration * TicksSinceShot * TicksSinceShot / 2.0F;
        }

        /// <summary>
        /// Any hit, block or entity, sticks the projectile by default.
        /// </summary>
        protected virtual bool CheckIfStuck(Vector3? hitPoint, bool isHitEntity)
        {
            return hitPoint.HasValue;
        }

        private void OnHitEntity(ISingleplayerEntity entity)
        {
            if (HitEntity != null)
            {
                HitEntity(entity);
            }
        }

        protected virtual void SetRotation(Vector3 rotation)
        {
            Owner.Rotation = rotation;
        }

        /// <summary>
        /// Searches living entities in the segment box and takes the first in list order whose
        /// widened box the ray enters within the segment, skipping the shooter. That hit marks the
        /// projectile stuck, removes it and raises HitEntity.
        /// </summary>
        private bool CheckEntityHit(Bounds entitiesAABB, Ray ray, float distance)
        {
			List<IEntity> entities = _collisionEntityService.GetEntitiesWithinAABBAddingPlayer (
				typeof(ILivingEntity), 
				entitiesAABB, 
				_entityPhysicsService.EntityChunkList);
            for (int i = 0; i < entities.Count; ++i)
            {
                IEntity entity = entities[i];
                var boundingBox = entity.BoundingBox;
                // Bounds is a struct, so widening by ExpandWidthBoundingBox on X and Z changes
                // only this local copy, not the entity's box.
                boundingBox.Expand(new Vector3(entity.ExpandWidthBoundingBox, 0, entity.ExpandWidthBoundingBox));
                float boundDistance;
                if (!(entities[i] is LivingEntity) || entities[i].Id == Owner.SourceEntityId ||
                    !boundingBox.IntersectRay(ray, out boundDistance) || boundDistance > distance)
                {
                    continue;
                }
                IsStuck = true;
                _entityPhysicsService.RemoveEntity(Owner.Id, true);
                OnHitEntity((ISingleplayerEntity)entities[i]);
                return true;
            }
            return false;
        }
    }
}
