using System;
using Planet.Controller.Environment;
using Planet.Enums;
using LibNbt.Tags;
using Planet.Controller.Map;
using Planet.Model.Entity;
using Planet.Model.Options;
using Planet.Model.Particles;
using Planet.Service.Singleplayer.AITask;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
	/// <summary>
	/// Base for every offline world object: movement flags, physics motion, damage and NBT save and
	/// load.
	/// </summary>
	public interface ISingleplayerEntity : IEntity, IReleasable
	{
		event Action<ISingleplayerEntity, long> Destroy;
		/// <summary>
		/// Arguments are id, then two vectors and two floats.
		/// </summary>
		event Action<long, Vector3, Vector3, float, float> TransformChanged;

		/// <summary>
		/// Tracks which chunk holds the entity; keep it updated when moving across chunk edges.
		/// </summary>
		Vector2i ChunkPosition { get; set; }
		bool IsNeedToRemove { get; set; }
		EntityType EntityType { get; }
		/// <summary>
		/// Пройденый путь при падении.
		/// </summary>
		float FallDistance { get; set; }
		/// <summary>
		/// Активна ли модель.
		/// </summary>
		bool IsActive { get; }

		bool IsCollidedHorizontally { get; }
		bool IsCollidedVertically { get; }
		bool IsGrounded { get; }
		bool IsInLava { get; }

		bool IsFlammable { get; }
		bool IsInWater { get; }
		bool IsJumping { get; set; }
		bool IsMoveBackward { get; }
		bool IsMoveDown { get; set; }
		bool IsOnLadder { get; }
		bool IsVisible { get; set; }
		Vector3 Motion { get; set; }
		float MoveForward { get; set; }
		float MoveStrafing { get; set; }
		bool NoClip { get; set; }

		int SafeDistance { get; }
		int SearchRange { get; }
		pMapEntityType SingleplayerEntityType { get; set; }
		
		void AddVelocity(Vector3 velocity);
		/// <summary>
		/// True when enough time has passed to send another move event, which limits move traffic.
		/// </summary>
		bool CheckMoveEventPeriod();
		/// <summary>
		/// Наносит урон данной сущности.
		/// </summary>
		/// <param name="damage"></param>
		/// <param name="type"></param>
		/// <param name="source"></param>
		void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null);
		void Disable();
		void Enable();
		/// <summary>
		/// All distance methods return squares; compare them against squared ranges.
		/// </summary>
		float GetDistanceSqr(float x, float y, float z);

		/// <summary>
		/// Возвращает дистанцию до сущности.
		/// </summary>
		/// <param name="entity">Сущность.</param>
		/// <returns></returns>
		float GetDistanceSqrToEntity(ISingleplayerEntity entity);
		/// <summary>
		/// The light range in which this entity may spawn.
		/// </summary>
		int GetMaxRequiredSpawnLight();
		int GetMinRequiredSpawnLight();
		/// <summary>
		/// Заполняет поля данной модели.
		/// </summary>
		/// <param name="id">Айди модели.</param>
		/// <param name="position">Координаты для старта.</param>
		/// <param name="yaw">Устанавливаемый угол.</param>
		/// <param name="mapEntityType">тип объекта, как значение из перечисления.</param>
		void Initialize(long id, Vector3 position, float yaw, pMapEntityType mapEntityType);
		/// <summary>
		/// Mirror of WriteEntity; keep the tag layout of the two in step.
		/// </summary>
		void LoadEntity(NbtCompound nbtCompound);
		/// <summary>
		/// Двигает модель в сторону, переданную в вектора.
		/// </summary>
		/// <param name="position"></param>
		void Move(Vector2 position);
		/// <summary>
		/// Проверяет, нужно ли сохранять сущность.
		/// </summary>
		/// <returns></returns>
		bool NeedToBeSave();
		void SetActive(bool isActive);
		void SetPosition(Vector3 worldPosition);
		/// <summary>
		/// Останавливает сущность.
		/// </summary>
		void Stop();
		void WriteEntity(NbtCompound nbtCompound);
	}
}
