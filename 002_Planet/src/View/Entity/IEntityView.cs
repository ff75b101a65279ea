using System;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Network.Multiplayer;
using Planet.Service;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
	/// <summary>
	/// Provides management methods of entity views
	/// </summary>
	public interface IEntityView: ITestableComponent, IReleasable
	{
		/// <summary>
		/// Raised when the entity view touches ground. Declared on the base view, so every entity
		/// view, including players and map entities, exposes it.
		/// </summary>
		event Action Grounded;

		/// <summary>
		/// Occurs when entity attack. First parameter is Entity Id.
		/// </summary>
		event System.Action<long> Attack;
		/// <summary>
		/// Occurs when impulse context complete.
		/// </summary>
		event System.Action ImpulseContextComplete;

		bool InBattle { get; set; }
		bool InEatingProcess { get; set; }
		IEntity Entity { get; }
		IAnimationController AnimationController { get; }
		Bounds BoundingBox { get; }
		Transform PlayerHandTransform { get; }

		uint ImpulseFlag { get; }
		
		void AttackAnimation();
		/// <summary>
		/// Gives the death animation length through the out parameter.
		/// </summary>
		void DieAnimation(out float animationDuration);
		void Initiate(IEntity entity);
		void SetArmor(ToolMaterial material, byte[] state);
		void SetHoldingItemSlot(int itemSlot);
		/// <summary>
		/// ImpulseFlag exposes a uint flag, and this call takes one with the impulse vector.
		/// </summary>
		void SetImpulse(uint flag, Vector3 impulse);
		void Stop();
		void ToggleActiveState(bool state);
		ToolViewData GetToolViewData();
		void PlayRangeWeaponShot();

		/// <summary>
		/// Calculates the color of the length of potion
		/// </summary>
		/// <param name="effects">A collection of effects on the player</param>
		Color32 CalcPotionLiquidColor(System.Collections.Generic.IList<protocol.pStatusEffect> effects);
	}
}
