/*
 * Turns a mob's yaw toward the nearest living entity of a chosen type, or toward the single player
 * when that type is ISingleplayerPlayer. Once started, it keeps looking while the target is alive,
 * within distance, and look time remains.
 */
using System;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using UnityEngine;
using Quaternion = UnityEngine.Quaternion;
using Random = UnityEngine.Random;

namespace Planet.Service.Singleplayer.AITask
{
	public class EntityAIWatchClosest : EntityAIBase, IEntityAIWatchClosest
	{
		private readonly IEntityPhysicsService _entityPhysicsService;

		private readonly ISingleplayerPlayer _watched;
		private float _distance;
		private float _headYRotationVelocity;
		private int _lookTime;
		private float _possibility;
		private float _sqrDistance;
		private Type _watchedClassType;
		protected ILivingEntity ClosestEntity;

		public EntityAIWatchClosest(IEntityPhysicsService entityPhysicsService,
			ISingleplayerPlayerHolder singleplayerPlayerHolder)
		{
			_entityPhysicsService = entityPhysicsService;
			_watched = singleplayerPlayerHolder.Player;
		}

		public override bool ContinueExecuting()
		{
			return ClosestEntity != null && ClosestEntity.IsAlive &&
			       (!(((ISingleplayerEntity) Mob).GetDistanceSqrToEntity(ClosestEntity) > _sqrDistance) && _lookTime > 0);
		}

		public override void ResetTask()
		{
			base.ResetTask();
			ClosestEntity = null;
		}

		public override bool ShouldExecute()
		{
			// Passes only when the value is below 0.02. That averages one success per 50 checks,
			// about 150 OnUpdateTasks calls when CanUse allows it.
			if (Random.Range(0f, 1f) >= _possibility)
			{
				return false;
			}
			if (_watchedClassType == typeof(ISingleplayerPlayer))
			{
				ClosestEntity = ((ISingleplayerEntity) Mob).GetDistanceSqrToEntity(_watched) < _sqrDistance
					? _watched
					: null;
			}
			else
			{
				var watchArea = Mob.BoundingBox;
				// The box grows by twice (distance, 3, distance) and is not trimmed to the
				// distance radius. An entity in a corner can therefore be picked here and then
				// fail the range test in ContinueExecuting.
				watchArea.Expand(new Vector3(_distance, 3, _distance) * 2f);
				ClosestEntity =
					_entityPhysicsService.FindNearestEntityWithinAABB(_watchedClassType, watchArea, Mob) as
						ILivingEntity;
			}
			return ClosestEntity != null;
		}

		public override void StartExecuting()
		{
			SLogger.Log(SLogger.LogComponents.Mobs, () => "Start EntityAiWatchClosest: " + Mob.Id);
			// Integer Range excludes 40, so the look lasts 100 to 139 updates.
			_lookTime = 100 + Random.Range(0, 40);
		}

		public override void UpdateTask()
		{
			if (ClosestEntity == null || Mob == null || !((ILivingEntity) Mob).IsAlive)
			{
				return;
			}
			var lookRotation = Quaternion.LookRotation(ClosestEntity.Position - Mob.Position);
			var euler = lookRotation.eulerAngles;
			euler = new Vector3(euler.x, Planet.Tools.Tools.ClampAngle(euler.y, 70f), Planet.Tools.Tools.ClampAngle(euler.z, 85));

			var headRotation = Mob.Rotation.y;
			// Smooths yaw toward the clamped target with 0.1 s of smoothing and a cap of 250
			// degrees per second. The velocity lives in a field so it carries across calls, and
			// pitch and roll are then set to zero.
			headRotation = Mathf.SmoothDampAngle(headRotation, euler.y, ref _headYRotationVelocity, 0.1f,
				250f);
			Mob.Rotation = new Vector3(0f, headRotation, 0f);

			--_lookTime;
		}

		public IEntityAIWatchClosest Initialize(IMob mob, Type classType, float distance)
		{
			Initialize(mob);
			_watchedClassType = classType;
			_distance = distance;
			_sqrDistance = _distance*_distance;
			_possibility = 0.02F;
			// MutexBits is assigned here rather than in the constructor, so the value 2 applies
			// only after Initialize runs.
			MutexBits = 2;
			return this;
		}
	}
}
