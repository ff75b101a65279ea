/*
 * Declares the player's state as used by movement, combat, survival and status code. It covers
 * health and food, movement inputs and multipliers, body contact flags for water, lava, ladders
 * and collisions, status effects and weapon charging. Damaged and HealthsChanged let listeners
 * react to health changes. It extends both IEntity and IReleasable.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Map.Block;
using Planet.Model.StatusEffects;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Entity
{
	public interface IPlayer : IEntity, IReleasable
	{
		event Action Damaged;
		event Action<int> HealthsChanged;
		/// <summary>
		/// BodyContactsData and LastSentBodyContacts share the short type, so the two can be
		/// compared directly. UpdateBodyContactsData is the declared method for refreshing the
		/// first.
		/// </summary>
		short BodyContactsData
		{
			get;
			set;
		}
		Vector2i ChunkPosition
		{
			get;
		}
		int CurrentAttackTicks
		{
			get;
			set;
		}
		int FoodPoints
		{
			get;
			set;
		}
		float GameModeSpeedMultiplier
		{
			get;
			set;
		}
		int Health
		{
			get;
			set;
		}
		bool HorizontalMovementMode
		{
			get;
			set;
		}
		/// <summary>
		/// Redeclares Id as get-only, which hides the settable Id from IEntity. Code holding an
		/// IPlayer reference cannot assign Id without casting to IEntity.
		/// </summary>
		long Id
		{
			get;
		}
		bool InBattle
		{
			get;
			set;
		}
		bool IsAlive
		{
			get;
		}
		bool IsBoundingBoxInLava
		{
			get;
		}
		short LastSentBodyContacts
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
		bool IsCollidedWithCactus
		{
			get;
		}
		bool IsDigging
		{
			get;
			set;
		}
		bool IsEating
		{
			get;
			set;
		}
		bool IsElytraActivated
		{
			get;
			set;
		}
		bool IsFlammable
		{
			get;
		}
		bool IsFoodPoisoned
		{
			get;
		}
		bool IsGrounded
		{
			get;
		}
		bool IsHeadInLava
		{
			get;
		}
		bool IsHeadInWater
		{
			get;
		}
		bool IsHungry
		{
			get;
		}
		bool IsInLava
		{
			get;
		}
		bool IsInPortal
		{
			get;
		}
		bool IsInSpawnZone
		{
			get;
		}
		bool IsInWater
		{
			get;
		}
		bool IsJumping
		{
			get;
			set;
		}
		bool IsMoveBackward
		{
			get;
		}
		bool IsMoveDown
		{
			get;
			set;
		}
		bool IsOnLadderOrOnVines
		{
			get;
		}
		bool IsPoisoned
		{
			get;
		}
		bool IsSneaking
		{
			get;
			set;
		}
		float JumpVelocity
		{
			get;
			set;
		}
		float LandMovementFactor
		{
			get;
		}
		float MaxJumpHeight
		{
			get;
			set;
		}
		int MinTimeBetweenMoveActionMilliseconds
		{
			get;
			set;
		}
		Vector3 Motion
		{
			get;
			set;
		}
		float MoveForward
		{
			get;
			set;
		}
		float MoveStrafing
		{
			get;
			set;
		}
		bool Moving
		{
			get;
		}
		/// <summary>
		/// Motion, NextPosition, MoveEntity and the collision and fluid flags on this interface
		/// share names with members of this component. The contract does not say whether they
		/// forward to it.
		/// </summary>
		IMovingEntityComponent MovingEntityComponent
		{
			get;
		}
		Vector3 NextPosition
		{
			get;
			set;
		}
		bool RangeWeaponIsCharging
		{
			get;
			set;
		}
		float SpeedMultiplier
		{
			get;
			set;
		}
		/// <summary>
		/// Keyed by pStatusEffectType, so at most one StatusEffect per type is held at a time.
		/// </summary>
		Dictionary<pStatusEffectType, StatusEffect> StatusEffects
		{
			get;
		}
		bool TryingToShootWithCrossbow
		{
			get;
			set;
		}
		/// <summary>
		/// Damage takes an int amount. Health is also settable directly, and HealthsChanged carries
		/// an int.
		/// </summary>
		void Damage(int damage);
		BlockData GetBlockStandingOn();
		void MoveEntity(Vector3 moveVector);
		void SetNormalizedHeight(float value);
		void UpdateBodyContactsData(bool checkInWater);
	}
}
