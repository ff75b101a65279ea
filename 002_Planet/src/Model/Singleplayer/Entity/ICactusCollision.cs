/*
 * Entity component, driven by UpdateTick, that reports whether the entity is touching a cactus and
 * gives that cactus's position.
 */
using Planet.Model.Map.Item;
using Planet.Service.Singleplayer.Components;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
	public interface ICactusCollision : IEntityComponent
	{
		Vector3 CactusPosition { get; }

		bool IsTouchCactus { get; }

		void UpdateTick();
	}
}
