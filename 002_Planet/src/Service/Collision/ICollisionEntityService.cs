/*
 * Generic entity collision query over views grouped in lists under Vector3i keys. It returns the
 * IEntity objects inside an axis-aligned Bounds that match a given Type.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Tools.Map;
using Planet.View.Entity;
using UnityEngine;

namespace Planet.Service.Collision
{
	public interface ICollisionEntityService<T> : ICollisionEntityServiceBase where T : class, IMapEntityView
	{
		/// <summary>
		/// The caller passes in the pool dictionary on each call, so the same service can query any
		/// pool whose view type satisfies the constraint on T.
		/// </summary>
		List<IEntity> GetEntitiesWithinAABB(Type classType, Bounds entityAABB,
			Dictionary<Vector3i, List<T>> mapEntityPool);
	}
}
