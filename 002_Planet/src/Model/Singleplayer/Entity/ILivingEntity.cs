using System.Collections.Generic;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Path;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;
using System;
using Planet.Service.Singleplayer.AITask;
using Planet.Controller.Environment;
using Planet.Controller.Map;
using Planet.Model.Entity;
using Planet.Model.Options;
using Planet.Model.Particles;

namespace Planet.Model.Singleplayer.Entity
{
	/// <summary>
	/// A creature with health, damage, fire, breath and status effects in offline play.
	/// </summary>
	public interface ILivingEntity : ISingleplayerEntity
	{
		/// <summary>
		/// Event arguments start with the entity id; ReceiveDamage also carries a second long and
		/// the damage type.
		/// </summary>
		event Action<long> BurningStatusChange;
		event Action<long, long, pDamageType> ReceiveDamage;
		event Action<long, pStatusEffects> StatusEffectsUpdated;

		IValue AttackPoints { get; }
		ILivingEntity AttackTarget { get; set; }
		ISingleplayerBreath Breath { get; }
		ISingleplayerBurning Burning { get; }
		ICactusCollision CactusCollision { get; }
		IValue DamageModifier { get; }
		float Health { get; set; }
		bool IsAfraidOfSunlight { get; }
		bool IsAlive { get; }
		/// <summary>
		/// Both this flag and the Burning component exist; IsBurning is also settable on
		/// ISingleplayerBurning.
		/// </summary>
		bool IsBurning { get; set; }
		bool IsImmuneToFire { get; }
		IValue JumpHeightModifier { get; }
		float MaxHealth { get; }
		float MaxJumpHeight { get; }
		ILivingEntity RevengeTarget { get; set; }
		float Speed { get; }
		IValue SpeedModifier { get; }
		IStatusEffectFactory StatusEffectsFactory { get; }
		/// <summary>
		/// Ticks left before the remembered attacker is cleared.
		/// </summary>
		long TicksLeftBeforeAttackerReset { get; }

		void AddVelocity(float x, float y, float z);
		void ApplyEntityCollision(ILivingEntity entity);
		/// <summary>
		/// Metadata picks the splash potion; distance comes from the impact point and may weaken
		/// the effect.
		/// </summary>
		void ApplySplashStatusEffects(int metadata, float distance,
			List<pStatusEffectType> effects);
		/// <summary>
		/// Возвращает true если выбранная моделька видела цель в данный момент времени.
		/// </summary>
		/// <param name="targetEntity">цель</param>
		/// <returns></returns>
		bool CanSeeTarget(ILivingEntity targetEntity);
		void CollideWithEntity(ILivingEntity entity);
		void EatGrassBonus();
		/// <summary>
		/// Pathfinding cost for the block at x, y, z; larger values make the cell favoured.
		/// </summary>
		float GetBlockPathWeight(int x, int y, int z);
		/// <summary>
		/// Возвращает вектор направления взгляда.
		/// </summary>
		/// <returns></returns>
		Vector3 GetForward();
		/// <summary>
		/// Как Initialize в ISingleplayerEntity, только сверстан под живые сущности.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="position"></param>
		/// <param name="rotation"></param>
		/// <param name="mapEntityType"></param>
		/// <param name="isSurvival"></param>
		void Initialize(long id, Vector3 position, float rotation,
			pMapEntityType mapEntityType, bool isSurvival);
		/// <summary>
		/// True when the block lies within MaximumHomeDistance of HomePosition.
		/// </summary>
		bool IsWithinHomeDistance(int x, int y, int z);
		/// <summary>
		/// Перегрузка без разбивки на три переменных.
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		bool IsWithinHomeDistance(Vector3i position);
		/// <summary>
		/// Сбрасывает сущность в начальное состояние.
		/// </summary>
		void Reset();
		/// <summary>
		/// Задаёт время горения сущности.
		/// </summary>
		/// <param name="time"></param>
		void SetBurningTime(float time);
		/// <summary>
		/// Задаёт вектор направления взгляда.
		/// </summary>
		/// <param name="forward"></param>
		void SetForward(Vector3 forward);
		/// <summary>
		/// Задаёт направление взгляда животному относительно углов Эйлера.
		/// </summary>
		/// <param name="eulerAgnles"></param>
		void SetForwardByAngles(Vector3 eulerAgnles);
		/// <summary>
		/// Обновляет статусные эффекты.
		/// </summary>
		void UpdateStatusEffects();
	}
}
