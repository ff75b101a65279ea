/*
 * Simulates a projectile's flight on the client from the state the server sends. Initialize stores
 * the start position, velocity, acceleration and elapsed ticks. Each Unity update then advances a
 * tick clock, places the entity on the ballistic curve and passes the segment travelled that frame
 * to CheckIntersection listeners so they can test for hits. Movement stops once the projectile is
 * stuck, either from server data in UpdateEntityInfo or locally through SetStuckPosition.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;

namespace Planet.View.Entity
{
	public abstract class ProjectileEntityView : MapEntityView, IProjectileEntityView
	{
		/// <summary>
		/// Arguments are the projectile's map entity id, the shooter id, a ray from the previous
		/// position toward the new one, and the length of that step.
		/// </summary>
		public event Action<long, long, Ray, float> CheckIntersection;
		
		/// <summary>
		/// Acceleration is applied per tick squared, in the same tick units as ElapseTime.
		/// </summary>
		protected Vector3 AccelerationPerTick;

		private ISetupProtocolSettings _protocolSettings;
		/// <summary>
		/// Clock in ticks since the shot; it starts at TicksSinceShot so a projectile that arrives
		/// late resumes mid-flight.
		/// </summary>
		protected float ElapseTime;
		protected Vector3 InitVelocity;
		protected Vector3 InitWorldPosition;
		protected bool IsFreezeRotation;

		/// <summary>
		/// Set only by SetStuckPosition; it stops the per-frame simulation without waiting for the
		/// server's stuck flag.
		/// </summary>
		protected bool IsStuckOnClient;
		protected Vector3 NewPosition;
		protected long ShooterId;
		
		protected float TicksSinceShot;

		protected ProjectileEntityView(TestableGameObject obj, IMapEntity mapEntity, IUnityEventService eventService, IToolsService toolsService, IEntityMovementInterpolator movementInterpolator)
			: base(obj, mapEntity, eventService, movementInterpolator)
		{
			_protocolSettings = toolsService.SetupProtocolSettings;
		}

		public bool IsFloating { get; protected set; }
		public bool IsStuck { get; private set; }

		/// <summary>
		/// While flying, the view is forced visible and the base visibility test is bypassed; once
		/// stuck, the base test decides, and a destroyed view is left unchanged.
		/// </summary>
		public override void CheckVisibility()
		{
			if (IsDestroyed)
				return;

			if (IsStuck)
			{
				base.CheckVisibility();
				return;
			}

			Enabled = true;
		}

		public override void Initialize(pMapEntity mapEntity)
		{
			base.Initialize(mapEntity);
			
			var projectileEntity = mapEntity.projectile_entity;

			InitWorldPosition = Chunk.ToWorldPosition(projectileEntity.initial_position);
			InitVelocity = new Vector3(projectileEntity.initial_velocity.x, projectileEntity.initial_velocity.y, projectileEntity.initial_velocity.z);

			NewPosition = Chunk.ToWorldPosition(projectileEntity.initial_position);

			// The initial facing follows the launch velocity, and later updates keep turning it
			// along the direction of motion.
			SetRotation(Quaternion.LookRotation(InitVelocity.normalized).eulerAngles);

			ShooterId = projectileEntity.shooter_id;
			IsStuck = projectileEntity.is_stuck;
			TicksSinceShot = (float) projectileEntity.ticks_since_shot;
			ElapseTime = TicksSinceShot;

			// With no acceleration from the server, only the protocol's gravity is applied, and
			// only along the y axis.
			AccelerationPerTick = projectileEntity.acceleration == null
				? new Vector3(0f, _protocolSettings.GravityAcceleration, 0f)
				: new Vector3(projectileEntity.acceleration.x, projectileEntity.acceleration.y, projectileEntity.acceleration.z);
		}

		/// <summary>
		/// The tick count is refreshed on every call; position and rotation are only taken from the
		/// server once it reports the projectile as stuck.
		/// </summary>
		public override void UpdateEntityInfo(pMapEntity mapEntity)
		{
			IsStuck = mapEntity.projectile_entity.is_stuck;
			TicksSinceShot = (float) mapEntity.projectile_entity.ticks_since_shot;
			if (!IsStuck)
				return;
			
			MapEntity.SetPositionAndBounds(Chunk.ToWorldPosition(mapEntity.position));
			MapEntity.SetServerPosition(mapEntity.position);
			this.SetPosition(MapEntity.Position);
			// Pitch and yaw come from the server position, and roll is always zero.
			Obj.Transform.Rotation = Quaternion.Euler(mapEntity.position.pitch, mapEntity.position.yaw, 0f);
			MapEntity.Rotation = Obj.Transform.Rotation.eulerAngles;
			CheckPositionChange();
			// Unsubscribing ends the flight simulation for good, so later frames no longer move
			// the entity.
			UnityEventService.Update -= UnityEventServiceOnUpdate;
		}
		
		/// <summary>
		/// Places the entity at a client-computed resting point and marks it stuck on the client,
		/// which makes UnityEventServiceOnUpdate return early from then on.
		/// </summary>
		public virtual void SetStuckPosition(Vector3 position, bool shouldBeHidden = false)
		{
			NewPosition = position;
			
			MapEntity.SetPositionAndBounds(NewPosition);
			MapEntity.SetServerPosition(MapEntity.Position);
			this.SetPosition(MapEntity.Position);
			CheckPositionChange();
			
			IsStuckOnClient = true;
		}
		
		public override IList<IReleasable> Release()
		{
			_protocolSettings = null;
			
			if (!IsDestroyed)
				CheckIntersection = null;
			
			return base.Release();
		}

		protected override void UnityEventServiceOnUpdate()
		{
			// Nothing moves once the projectile is stuck on either side.
			if (IsStuckOnClient || IsStuck)
				return;

			// deltaTime in seconds times 20 gives ticks, which implies 20 ticks per second; a 0.05
			// s frame adds one tick.
			ElapseTime += Time.deltaTime * 20;
			if (IsStuck && ElapseTime > TicksSinceShot)
				ElapseTime = TicksSinceShot;
			
			NewPosition = CalculatePosition();
			
			if (IsStuck && NewPosition.Equals(MapEntity.Position) && ElapseTime.Equals(TicksSinceShot))
			{
				UnityEventService.Update -= UnityEventServiceOnUpdate;
				return;
			}
			
			// The direction is zero when the position did not change; rotation is then left as it
			// was.
			var direction = (NewPosition - MapEntity.Position).normalized;

			if (!IsFreezeRotation && direction != Vector3.zero)
			{
				if (!IsStuck || !Mathf.Approximately(ElapseTime, TicksSinceShot))
				{
					Obj.Transform.Rotation = Quaternion.LookRotation(direction);
					MapEntity.Rotation = Obj.Transform.Rotation.eulerAngles;
				}
			}
			else if(IsFreezeRotation)
			{
				Obj.Transform.Rotation = Quaternion.identity;
				MapEntity.Rotation = Obj.Transform.Rotation.eulerAngles;
			}
			
			// The ray starts at the previous position because the entity has not moved yet;
			// listeners see the whole segment, for example (0,10,0) to (0,9.5,2) with distance
			// about 2.06.
			var ray = new Ray(MapEntity.Position, direction);
			var distance = Vector3.Distance(NewPosition, MapEntity.Position);

			OnCheckIntersection(ShooterId, ray, distance);
			
			// The position is committed only after the intersection check has run.
			MapEntity.SetPositionAndBounds(NewPosition);
			MapEntity.SetServerPosition(MapEntity.Position);
			this.SetPosition(MapEntity.Position);

			CheckPositionChange();
		}

		/// <summary>
		/// Ballistic formula p0 + v·t + a·t²/2 in ticks; with v=(0,10,0), a=(0,-2,0) and t=2 the
		/// offset is (0,20,0)+(0,-4,0)=(0,16,0).
		/// </summary>
		protected virtual Vector3 CalculatePosition()
		{
			return InitWorldPosition + InitVelocity * ElapseTime + AccelerationPerTick * ElapseTime * ElapseTime / 2f;
		}

		protected void OnCheckIntersection(long shooterId, Ray ray, float distance)
		{
			CheckIntersection?.Invoke(MapEntity.Id, shooterId, ray, distance);
		}
	}
}
