using System.Collections.Generic;
using Planet.Controller.Map;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Options;
using Planet.Model.Particles;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Path;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;
using System;

namespace Planet.Model.Singleplayer.Entity
{
	/// <summary>
	/// An AI-driven creature with a home point, path navigation, animation and loot.
	/// </summary>
	public interface IMob : ILivingEntity
	{
		event Action<IMob> EntityAnimationUpdate;

		pMobAnimation Animation { get; }
		Vector3 AttackRadius { get; }
		CreatureType CreatureType { get; }
		IEntitySenses EntitySenses { get; }
		bool HasHome { get; }
		Transform Head { get; set; }
		/// <summary>
		/// Null when there is no home; HasHome gives the same fact.
		/// </summary>
		Vector3i? HomePosition { get; }
		bool IsAiEnabled { get; }
		bool IsChild { get; }
		bool IsHeadInWater { get; }
		IJumpEntityHelper JumpHelper { get; }

		/// <summary>
		/// Коэффициент определяющий скорость передвижения по земле.
		/// </summary>
		float LandMovementFactor { get; }
		ILivingEntity LastAttackingEntity { get; set; }
		/// <summary>
		/// Возраст для взрослых (с этого возраста является взрослым).
		/// </summary>
		int Maturity { get; }
		/// <summary>
		/// Максимальное расстояние до дома.
		/// </summary>
		int MaximumHomeDistance { get; }
		IMoveEntityHelper MoveHelper { get; }
		IPathNavigate PathNavigate { get; }
		/// <summary>
		/// Количество возможных скинов.
		/// </summary>
		byte SkinCount { get; }
		/// <summary>
		/// Применённый скин.
		/// </summary>
		byte SkinId { get; set; }

		/// <summary>
		/// Атака цели.
		/// </summary>
		/// <param name="entity"></param>
		void AttackEntityAsMob(ISingleplayerEntity entity);
		/// <summary>
		/// Проверяет, возможна ли атака от данной сущности к цели
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		bool CanAttackEntity(ILivingEntity entity);
		/// <summary>
		/// Takes a squared distance to save a square root, so for 3 blocks pass 9.
		/// </summary>
		bool CanInteractWithTarget(float targetDistanceSqr);
		/// <summary>
		/// Возвращает true если выбранная моделька видела цель в данный момент времени.
		/// </summary>
		/// <returns></returns>
		bool CanSeeTarget();
		/// <summary>
		/// Возвращает дроп сущности.
		/// </summary>
		/// <returns></returns>
		List<pItemStack> GetLoot();
		void Jump();
		void SetAnimation(pMobAnimation animation);
		/// <summary>
		/// A null position clears the home; distance becomes MaximumHomeDistance.
		/// </summary>
		void SetHomePositionAndDistance(Vector3i? position, int distance);
	}
}
