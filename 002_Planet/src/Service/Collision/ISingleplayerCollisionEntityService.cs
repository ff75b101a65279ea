/*
 * Single-player counterpart of the entity collision query. Its pools are keyed by Vector2i rather
 * than Vector3i and hold ISingleplayerEntity items. All three queries share the same Type, Bounds
 * and pool parameters.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Collision
{
	public interface ISingleplayerCollisionEntityService : ICollisionEntityServiceBase, IReleasable
	{
		List<IEntity> GetEntitiesWithinAABB(Type classType, Bounds entityAABB,
			Dictionary<Vector2i, List<ISingleplayerEntity>> mapEntityPool);

		List<IEntity> GetEntitiesWithinAABBAddingPlayer(Type classType, Bounds entityAABB,
			Dictionary<Vector2i, List<ISingleplayerEntity>> mapEntityPool);

		/// <summary>
		/// Boolean form of the query, for callers that only need to know whether any match exists
		/// rather than get a list.
		/// </summary>
		bool IsAnyEntityWithinAABB(Type classType, Bounds entityAABB, Dictionary<Vector2i,
			List<ISingleplayerEntity>> mapEntityPool);
	}
}
