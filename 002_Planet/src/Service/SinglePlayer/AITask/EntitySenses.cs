/*
 * Answers whether a mob can see an entity. The default check defers to the mob's CanSeeTarget.
 * With forceFullCheck, a ray between both positions raised by their Heights is also tested against
 * blocks, and each entity's result is cached in the seen or unseen list until ClearSensingCache
 * runs. Initialize must set the mob before CanSee is used.
 */
using System.Collections;
using JetBrains.Annotations;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
	public class EntitySenses : IEntitySenses
	{
		[NotNull] private readonly IRayBoxCollisionService _rayBoxCollisionService;
		[NotNull] private readonly ArrayList _seenEntities = new ArrayList();
		[NotNull] private readonly ArrayList _unseenEntities = new ArrayList();
		[NotNull] private IMob _entity;

		public EntitySenses([NotNull] IRayBoxCollisionService rayBoxCollisionService)
		{
			_rayBoxCollisionService = rayBoxCollisionService;
		}

		public bool CanSee(ILivingEntity targetEntity, bool forceFullCheck = false)
		{
			if (!((ILivingEntity) _entity).CanSeeTarget(targetEntity))
			{
				return false;
			}
			// The cache applies only after CanSeeTarget passes, so a cached "seen" never overrides
			// a failed quick check.
			if (!forceFullCheck)
			{
				return true;
			}
			if (_seenEntities.Contains(targetEntity))
			{
				return true;
			}
			if (_unseenEntities.Contains(targetEntity))
			{
				return false;
			}
			var pointEntityPosition = targetEntity.Position;
			pointEntityPosition.y += targetEntity.Height;
			var pointZombiePosition = _entity.Position;
			pointZombiePosition.y += _entity.Height;
			var ray = new Ray(pointZombiePosition, (pointEntityPosition - pointZombiePosition).normalized);
			// Limiting the ray to this length keeps blocks behind the target from counting.
			var distance = Vector3.Distance(pointZombiePosition, pointEntityPosition);
			// A value in Second means a block lies between the two points.
			var flag = !_rayBoxCollisionService.Intersection(ray, distance, false, false, BlockSet.RayMissBlocks).Second.HasValue;
			if (flag)
			{
				_seenEntities.Add(targetEntity);
				return flag;
			}
			_unseenEntities.Add(targetEntity);
			return flag;
		}

		public void ClearSensingCache()
		{
			_seenEntities.Clear();
			_unseenEntities.Clear();
		}

		public IEntitySenses Initialize(IMob entity)
		{
			_entity = entity;
			return this;
		}
	}
}
