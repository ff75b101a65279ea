/*
 * Movement for a projectile. Initialize binds it to its owner with a maximum velocity and an
 * optional stuck state. Shoot starts flight, Move advances it, and HitEntity reports the
 * singleplayer entity struck.
 */
using System;
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Model.Entity
{
	public interface IMovingProjectileEntityComponent
	{
		event Action<ISingleplayerEntity> HitEntity;
		Vector3 CurrentPos
		{
			get;
		}
		Vector3 CurrentVelocity
		{
			get;
		}
		bool IsFast
		{
			get;
		}
		bool IsStuck
		{
			get;
		}
		float TicksSinceShot
		{
			get;
		}
		Vector3 Acceleration
		{
			get;
		}
		void Initialize(ISingleplayerProjectileEntity owner, float maxVelocity, bool isStuck = false);
		void Move();
		void Shoot(Vector3 velocity);
		/// <summary>
		/// This overload also takes a start position and a tick count, unlike the velocity-only
		/// form.
		/// </summary>
		void Shoot(Vector3 initPos, Vector3 velocity, float ticks);
	}
}
