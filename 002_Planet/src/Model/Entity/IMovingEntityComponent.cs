/*
 * Movement state kept apart from the entity itself. It holds contact flags for ground, water,
 * lava, cobweb, ladders, slime blocks and collisions, along with the current Motion and
 * NextPosition and fall distance tracking. MoveEntity applies a move vector, and NoClip is
 * settable.
 */
using UnityEngine;

namespace Planet.Model.Entity
{
	public interface IMovingEntityComponent
	{
		float FallDistance
		{
			get;
			set;
		}
		bool IsCollidedHorizontally
		{
			get;
		}
		bool IsCollidedVertically
		{
			get;
		}
		bool IsGrounded
		{
			get;
		}
		bool IsInCobweb
		{
			get;
		}
		bool IsInLava
		{
			get;
		}
		bool IsFlammable
		{
			get;
		}
		bool IsInWater
		{
			get;
		}
		bool IsMoveBackward
		{
			get;
		}
		bool IsOnLadder
		{
			get;
		}
		bool IsOnSlimeBlock
		{
			get;
		}
		/// <summary>
		/// Read-only here. SetLastFallDistance is its declared writer, separate from the settable
		/// FallDistance.
		/// </summary>
		float LastFallDistanceOneTimeValue
		{
			get;
		}
		Vector3 Motion
		{
			get;
			set;
		}
		Vector3 NextPosition
		{
			get;
			set;
		}
		bool NoClip
		{
			get;
			set;
		}
		int SafeDistance
		{
			get;
		}
		void MoveEntity(Vector3 moveVector);
		void SetLastFallDistance(float fallDistance);
	}
}
