/*
 * Defines a tameable wolf that tames with one item, is lured by a fixed set of items and breeds
 * into a Wolfling. Setting a player as the attack target of an untamed wolf makes it angry, and
 * that flag is saved as the NBT short "Angry". Survival AI adds sitting, following, begging and
 * mating. It also lets the wolf pick targets from its owner's fights, its own attackers, some
 * untamed animals and skeletons. The sit task is kept in a property so IsStaying can drive it.
 * ShouldAttackEntity rules out creepers, horses and wolves tamed by the same owner.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Zenject;

namespace Planet.Model.Singleplayer.Entity.Mobs {
	public class Wolf : TameableEntity, IWolf {
		private readonly IMobAITaskFactory _mobAiTaskFactory;
		private readonly ISingleplayerEntityFactory _singleplayerEntityFactory;
		private readonly int _maxHealth = 8;
		/// <summary>
		/// Set in Initialize so Wolfling can rebuild AI for the same mode when it grows up.
		/// </summary>
		protected bool IsSurvival;

		public Wolf(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor, ISingleplayerEntityFactory singleplayerEntityFactory)
			: base(map, toolsService, mobAiTaskFactory, compositor) {
			_mobAiTaskFactory = mobAiTaskFactory;
			_singleplayerEntityFactory = singleplayerEntityFactory;
		}

		/// <summary>
		/// Stays null unless InitSurvivalAI runs, so in creative mode IsStaying only updates the
		/// base value.
		/// </summary>
		private IEntityAISit AiSit { get; set; }

		protected override int BaseAttackDamage => 4;
		/// <summary>
		/// A new set is built on every read; TamingItems works the same way.
		/// </summary>
		public override HashSet<short> LuringItems => new HashSet<short> { 367, 319, 320, 363, 424, 423, 365, 366, 411, 412 };

		public override float Height => 0.85f;
		public override float Width => 0.6f;

		public override ILivingEntity AttackTarget {
			set {
				// Only an untamed wolf becomes angry, and only when a player is the target. In
				// this class the flag is otherwise set only by LoadEntity.
				if (value is ISingleplayerPlayer && !Tame.IsTamed)
					IsAngry = true;

				base.AttackTarget = value;
			}
		}

		public override float MaxHealth => _maxHealth;
		public override bool IsAiEnabled => true;
		public override EntityType EntityType => EntityType.Wolf;

		public override bool IsStaying {
			get => base.IsStaying;
			set {
				base.IsStaying = value;
				if (AiSit != null)
					AiSit.SetSit(value);
			}
		}

		public override byte TameSkinId => 1;
		public override HashSet<short> TamingItems => new HashSet<short> { 352 };
		private bool IsAngry { get; set; }

		public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity) {
			// The factory is asked for a Wolfling, and the cast requires the result to be an
			// ITameableEntity.
			return (ITameableEntity)_singleplayerEntityFactory.CreateEntity(EntityType.Wolfling);
		}

		public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival) {
			base.Initialize(id, position, rotation, mapEntityType, isSurvival);
			PathNavigate.AvoidsWater = true;
			IsSurvival = isSurvival;
		}

		public override void LoadEntity(NbtCompound entityTag) {
			base.LoadEntity(entityTag);
			// Any stored value other than 1 reads back as not angry.
			IsAngry = entityTag.Get<NbtShort>("Angry").Value == 1;
		}

		public override void WriteEntity(NbtCompound nbtCompound) {
			base.WriteEntity(nbtCompound);
			// The bool is written as 1 or 0 inside an NbtShort, matching the read in LoadEntity.
			nbtCompound.Tags.Add(new NbtShort("Angry", (byte)(IsAngry ? 1 : 0)));
		}

		public override bool ShouldAttackEntity(ILivingEntity target) {
			// A creeper gives false. So does a wolf that is tamed and has the same MobOwner as
			// this one. Otherwise a horse gives false and everything else gives true.
			if (target.EntityType != EntityType.Creeper &&
				!(target is IWolf && ((IWolf)target).Tame.IsTamed && Tame.MobOwner == ((IWolf)target).Tame.MobOwner)) return target.EntityType != EntityType.Horse;

			return false;
		}

		protected override void InitCreativeAI() {
			Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
			Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
			Tasks.AddTask(4, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
			Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 8.0f));
		}

		protected override void InitSurvivalAI() {
			// Created before the tasks are registered, so the same instance is registered under 2
			// and also held in AiSit for IsStaying.
			AiSit = (IEntityAISit) _mobAiTaskFactory.CreateEntityAISit().Initialize(this);
			Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
			Tasks.AddTask(2, AiSit);
			Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAILeapAtTarget().Initialize(this));
			Tasks.AddTask(4, _mobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this));
			Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIFollowOwner().Initialize(this, 10, 2));
			Tasks.AddTask(6, _mobAiTaskFactory.CreateEntityAIMate().Initialize(this));
			Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
			Tasks.AddTask(8, _mobAiTaskFactory.CreateEntityAIBeg().Initialize(this, 8.0f));
			Tasks.AddTask(9, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 8.0f));
			Tasks.AddTask(9, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
			TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIOwnerHurtByTarget().Initialize(this, 16, false));
			TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIOwnerHurtTarget().Initialize(this, 16, false));
			TargetTasks.AddTask(3, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, true));
			// Only sheep, rabbits, lambs and rabbit children pass NoTamedEntityTypePredicate, so
			// no other ageable entity is chosen by this task.
			TargetTasks.AddTask(4, _mobAiTaskFactory.CreateEntityAITargetNonTamed().Initialize(NoTamedEntityTypePredicate, this, typeof(IAgeableEntity), 10, false));
			TargetTasks.AddTask(5, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISkeleton), 10, 0, false));
		}

		private bool NoTamedEntityTypePredicate(ILivingEntity entity) {
			return entity.EntityType == EntityType.Sheep || entity.EntityType == EntityType.Rabbit ||
					entity.EntityType == EntityType.Lamb || entity.EntityType == EntityType.RabbitChild;
		}
	}
}
