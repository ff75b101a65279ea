/*
 * Defines a spider mob that carries a second set of infinity status effects, supplied by an
 * injected process factory and kept apart from the regular status effects. Initialize binds any
 * infinity effects already held, then fixes MoveSpeed and installs creative or survival AI. If the
 * spider has no infinity effects yet, Initialize may also grant one at random. These effects are
 * merged into status updates, switched off and on by Disable and Enable, and saved to and loaded
 * from an NBT list named InfinityStatusEffects. In survival the spider picks players and iron
 * golems as targets through a light-level variant of the targeting task.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Zenject;

namespace Planet.Model.Singleplayer.Entity.Mobs {
	public class Spider : PassiveMob, ISpider {
		private readonly IMobAITaskFactory _mobAiTaskFactory;
		/// <summary>
		/// Held separately from StatusEffectsFactory, so these effects are toggled, saved and
		/// reported through their own code paths.
		/// </summary>
		public IProcessFactory<InfinityStatusEffect> InfinityStatusEffects { get; protected set; }

		protected override int BaseAttackDamage => 2;

		protected override List<Drop> Drops => DropCache;

		protected override List<Drop> RareDrops => RareDropsCache;

		public Spider(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, IProcessFactory<InfinityStatusEffect> infinityEffectsFactory,
			ILivingEntityCompositor compositor)
			: base(map, toolsService, mobAiTaskFactory, compositor) {
			_mobAiTaskFactory = mobAiTaskFactory;
			InfinityStatusEffects = infinityEffectsFactory;
			Health = MaxHealth;
			// This runs in the constructor, so it takes effect before Initialize or LoadEntity.
			StatusEffectsFactory.SetReversal();
		}

		public override float Height => 0.9f;

		public override float Width => 1.2f;

		public override float MaxHealth => 16f;

		public override bool IsAiEnabled => true;

		public override byte SkinCount => 3;

		public override CreatureType CreatureType => CreatureType.Monster;

		public override EntityType EntityType => EntityType.Spider;

		/// <summary>
		/// Any horizontal collision counts as being on a ladder, so code that reads IsOnLadder
		/// treats pushing against a wall as climbing.
		/// </summary>
		public override bool IsOnLadder => IsCollidedHorizontally;

		public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival) {
			base.Initialize(id, position, rotation, mapEntityType, isSurvival);
			// Any infinity effects the factory already holds are bound to this spider before the
			// AI is set up.
			foreach (var value in InfinityStatusEffects.GetAllProcessors())
				value.Initialize(this);
			MoveSpeed = 0.5f;
			if (isSurvival)
				InitSurvivalAI();
			else
				InitCreativeAI();
			// A spider only rolls when it has no infinity effects and the first draw returns 0. On
			// the second draw, 0 and 1 give swiftness, 2 gives strength, 3 gives regeneration and
			// anything higher gives invisibility.
			if (InfinityStatusEffects.GetAllProcessors().Count == 0 && Random.Next(0, 10) == 0) {
				var index = Random.Next(0, 5);
				if (index <= 1)
					InfinityStatusEffects.GetProcessor<InfinitySwiftnessStatusEffect>(pStatusEffectType.MOVEMENT_SPEED.ToString()).Initialize(this);
				else if (index <= 2)
					InfinityStatusEffects.GetProcessor<InfinityStrengthStatusEffect>(pStatusEffectType.STRENGTH.ToString()).Initialize(this);
				else if (index <= 3)
					InfinityStatusEffects.GetProcessor<InfinityRegenerationStatusEffect>(pStatusEffectType.REGENERATION.ToString()).Initialize(this);
				else
					InfinityStatusEffects.GetProcessor<InfinityInvisibilityStatusEffect>(pStatusEffectType.INVISIBILITY.ToString()).Initialize(this);
			}
		}

		/// <summary>
		/// Builds one pStatusEffects message from the regular and the infinity processors. It
		/// includes only enabled effects whose GetStatusEffect is non-null, then passes the result
		/// to OnStatusEffectsUpdated.
		/// </summary>
		public override void UpdateStatusEffects() {
			var pStatusEffects = new pStatusEffects();
			var allProcessors = StatusEffectsFactory.GetAllProcessors();
			allProcessors.AddRange(InfinityStatusEffects.GetAllProcessors<IStatusEffect>());
			foreach (var statsEffect in allProcessors)
				if (statsEffect.Enable) {
					var statusEffect = statsEffect.GetStatusEffect();
					if (statusEffect != null)
						pStatusEffects.status_effects.Add(statusEffect);
				}
			OnStatusEffectsUpdated(pStatusEffects);
		}

		/// <summary>
		/// The base is disabled first and then the infinity effects. Enable uses the reverse order,
		/// turning the effects back on before the base.
		/// </summary>
		public override void Disable() {
			base.Disable();
			foreach (var value in InfinityStatusEffects.GetAllProcessors())
				value.SetActive(false);
		}

		public override void Enable() {
			foreach (var value in InfinityStatusEffects.GetAllProcessors())
				value.SetActive(true);
			base.Enable();
		}

		public override void LoadEntity(NbtCompound entityTag) {
			base.LoadEntity(entityTag);
			// Each compound in the list carries an Id, which is read as a pStatusEffectType. That
			// type's name selects the matching processor, and the processor then restores itself
			// from the same compound.
			if (entityTag.Contains<NbtList>("/InfinityStatusEffects")) {
				var nbtList = entityTag.Get<NbtList>("InfinityStatusEffects");
				for (var index = 0; index < nbtList.Tags.Count; index++) {
					var statusTag = nbtList.Tags[index] as NbtCompound;
					var effectId = (pStatusEffectType)statusTag.Get<NbtInt>("Id").Value;
					InfinityStatusEffects.GetProcessor<InfinityStatusEffect>(effectId.ToString()).LoadFromNBT(statusTag);
				}
			}
		}

		/// <summary>
		/// Each infinity processor appends its own entries, and the list is added to the compound
		/// even if no processor writes anything.
		/// </summary>
		public override void WriteEntity(NbtCompound nbtCompound) {
			base.WriteEntity(nbtCompound);
			var allProcessors = InfinityStatusEffects.GetAllProcessors<IStatusEffect>();
			var nbtList = new NbtList("InfinityStatusEffects", new List<NbtTag>(), NbtTagType.Compound);
			foreach (var statusEffect in allProcessors)
				statusEffect.SaveToNBT(nbtList.Tags);
			nbtCompound.Tags.Add(nbtList);
		}

		protected virtual void InitCreativeAI() {
			Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
			Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
			Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
		}

		protected virtual void InitSurvivalAI() {
			Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
			Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAILeapAtTarget().Initialize(this, 0.4f));
			Tasks.AddTask(4, _mobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this, true));
			Tasks.AddTask(7, _mobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
			Tasks.AddTask(9, _mobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
			TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, false));
			// The trailing 9 goes only to this light-level variant of the targeting task. Players
			// and iron golems are both registered under 2.
			TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAINearestAttackableTargetByLightLevel().Initialize(this, typeof(ISingleplayerPlayer), 16, 0, true, 9));
			TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAINearestAttackableTargetByLightLevel().Initialize(this, typeof(IIronGolem), 16, 0, true, 9));
		}

		/// <summary>
		/// Static and read-only, so all spiders share this list through Drops.
		/// </summary>
		private static readonly List<Drop> DropCache = new List<Drop>() {
			new Drop(new ItemKey(287), 100, 0, 2),
			new Drop(new ItemKey(375), 33, 1),
			new Drop(new ItemKey(348), 5, 3),
			new Drop(new ItemKey(369), 5, 1),
			new Drop(new ItemKey(372), 5, 1),
		};

		private static readonly List<Drop> RareDropsCache = new List<Drop>() {
			new Drop(new ItemKey(370)),
			new Drop(new ItemKey(378)),
			new Drop(new ItemKey(349)),
			new Drop(new ItemKey(349, 1)),
			new Drop(new ItemKey(349, 2)),
			new Drop(new ItemKey(349, 3)),
		};
	}
}
