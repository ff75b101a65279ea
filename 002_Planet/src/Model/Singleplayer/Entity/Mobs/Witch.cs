/*
 * Defines a witch mob that attacks by throwing splash potions and takes reduced fire and explosion
 * damage. AttackEntityWithSplashPotion works out a spawn point and a velocity aimed at the target,
 * then hands both to the physics service, which creates the potion. Creative mode gives only
 * status-effect, wandering and looking tasks. Survival mode adds the potion attack and targeting
 * of players and of whoever hurt the witch.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Zenject;

namespace Planet.Model.Singleplayer.Entity.Mobs {
	public class Witch : AggresiveMob, IWitch {
		private readonly IEntityPhysicsService _entityPhysicsService;
		private readonly IMobAITaskFactory _mobAiTaskFactory;

		/// <summary>
		/// A new list is built on every read, so the last entry follows the current PotionDrop.
		/// When PotionDrop is -1, that entry gets -1 in place of 100 as its second argument.
		/// </summary>
		protected override List<Drop> Drops => new List<Drop> {
			new Drop(new ItemKey(374), 12.5f, 0, 2),
			new Drop(new ItemKey(348), 12.5f, 0, 2),
			new Drop(new ItemKey(289), 12.5f, 2),
			new Drop(new ItemKey(331), 12.5f, 0, 2),
			new Drop(new ItemKey(375), 12.5f, 0, 2),
			new Drop(new ItemKey(280), 12.5f, 0, 2),
			new Drop(new ItemKey(373, PotionDrop), PotionDrop != -1 ? 100 : -1, 1)
		};

		public Witch(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, IEntityPhysicsService entityPhysicsService, ILivingEntityCompositor compositor)
			: base(map, toolsService, mobAiTaskFactory, compositor) {
			_mobAiTaskFactory = mobAiTaskFactory;
			_entityPhysicsService = entityPhysicsService;
		}

		public override bool IsImmuneToFire => true;
		public override float Height => 1.99f;
		public override float Width => 0.6f;
		public override bool IsAfraidOfSunlight => false;
		public override float MaxHealth => 20f;
		public override bool IsAiEnabled => true;
		public override byte SkinCount => 3;
		public override EntityType EntityType => EntityType.Witch;
		public int PotionDrop { get; set; }

		public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null) {
			// For example, 10 fire damage becomes 1.5 before it is passed to the base.
			if (type == pDamageType.FIRE || type == pDamageType.EXPLOSION)
				damage *= 0.15f;
			base.DamageEntity(damage, type, source);
		}

		public void AttackEntityWithSplashPotion(ISingleplayerEntity livingEntity, int metadata) {
			// The aim vector runs from half a unit above the witch's position to the target's
			// position raised by the target's Height.
			var vector = livingEntity.Position + Vector3.up * livingEntity.Height - (Position + Vector3.up * 0.5f);
			var motion = vector.normalized * 0.45f;
			// Speed starts at 0.45 along the aim and is scaled by distance over 7. A target 14
			// units away doubles it to 0.9; one 3.5 away halves it to 0.225.
			motion *= (livingEntity.Position - Position).magnitude / 7f;
			// The potion spawns at 80 percent of the witch's height, pushed half a unit toward the
			// target.
			var position = Position + Vector3.up * Height * 0.8f + vector.normalized * 0.5f;
			_entityPhysicsService.CreateSplashPotion(metadata, position, motion, Id);
		}

		protected override void InitCreativeAI() {
			Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
			Tasks.AddTask(1, _mobAiTaskFactory.CreateWitchAIStatusEffects().Initialize(this));
			Tasks.AddTask(6, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
			Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8.0f));
			Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
		}

		protected override void InitSurvivalAI() {
			Tasks.AddTask(0, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
			// Survival passes an extra 10f to the status-effect task and 60 and 10f to the potion
			// attack; creative uses neither.
			Tasks.AddTask(1, _mobAiTaskFactory.CreateWitchAIStatusEffects().Initialize(this, 10f));
			Tasks.AddTask(2, _mobAiTaskFactory.CreateWitchAIPotionsAttack().Initialize(this, 60, 10f));
			Tasks.AddTask(6, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
			Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(SurvivalSingleplayerPlayer), 8.0f));
			Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
			TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, false));
			TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISingleplayerPlayer), 16, 0, true));
		}
	}
}
