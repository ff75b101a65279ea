using Planet.Model.Entity;
using Planet.Service;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
	public interface IEntityView: IReleasable
	{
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
	}
}
