/*
 * Defines a slime mob whose SlimeSize drives its hitbox, health, attack damage, speed and maturity
 * through switches in the property getters. Initialize copies MaxHealth and BaseAttackDamage into
 * Health and AttackPoints, so those two keep whatever size was set when that call ran. Size is
 * saved to and loaded from the NBT byte "SlimeSize". Survival mode adds swimming, attacking and
 * targeting of players and iron golems to the face-and-hop tasks that creative mode uses.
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
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;
using Zenject;

namespace Planet.Model.Singleplayer.Entity.Mobs {
	public class Slime : AggresiveMob, ISlime {
		private readonly IMobAITaskFactory _mobAiTaskFactory;

		/// <summary>
		/// Sizes 3 and 4 share the top damage of 4. Size 1 deals nothing, and so does any value
		/// outside 1–4, including the default 0.
		/// </summary>
		protected override int BaseAttackDamage {
			get {
				switch (SlimeSize) {
					case 1:
						return 0;
					case 2:
						return 2;
					case 3:
					case 4:
						return 4;
					default:
						return 0;
				}
			}
		}

		protected override List<Drop> Drops => DropCache;

		protected override List<Drop> RareDrops => RareDropsCache;

		protected override float SafeHeightToFall => 5;

		public Slime(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor)
			: base(map, toolsService, mobAiTaskFactory, compositor) {
			_mobAiTaskFactory = mobAiTaskFactory;
		}

		public override float Height => Width;

		/// <summary>
		/// Size 1 gives 0.5 and size 2 gives 1. Every other value, including 0 and anything above
		/// 2, gives 2. Height mirrors this value, so the hitbox is a cube.
		/// </summary>
		public override float Width {
			get {
				switch (SlimeSize) {
					case 1:
						return 0.5f;
					case 2:
						return 1f;
					default:
						return 2f;
				}
			}
		}

		/// <summary>
		/// Size 0 or anything above 4 falls back to 1, the same as the smallest slime.
		/// </summary>
		public override float MaxHealth {
			get {
				switch (SlimeSize) {
					case 1:
						return 1f;
					case 2:
						return 4f;
					case 3:
					case 4:
						return 16f;
					default:
						return 1f;
				}
			}
		}

		/// <summary>
		/// Bigger slimes are slower: size 1 gives 9 times the modifier result and size 4 gives 6. A
		/// size of 10 or more makes the factor zero or negative.
		/// </summary>
		public override float Speed => (10 - SlimeSize) * SpeedModifier.Result;

		public override bool IsAiEnabled => true;

		public override int Maturity => SlimeSize;

		public override EntityType EntityType => EntityType.Slime;
		public int SlimeSize { get; set; }

		/// <summary>
		/// Health and AttackPoints are read from the current SlimeSize before the base setup runs.
		/// The move helper is assigned after base.Initialize, so the slime helper is the one in
		/// place once setup ends.
		/// </summary>
		public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival) {
			Health = MaxHealth;
			AttackPoints = new Value(BaseAttackDamage);
			base.Initialize(id, position, rotation, mapEntityType, isSurvival);
			MoveHelper = new SlimeMoveHelper(this);
		}

		/// <summary>
		/// Only the vertical motion is set, to 0.42; horizontal motion is kept.
		/// </summary>
		public override void Jump() {
			Motion = new Vector3(Motion.x, 0.42f, Motion.z);
		}

		public override void LoadEntity(NbtCompound entityTag) {
			base.LoadEntity(entityTag);
			SlimeSize = entityTag.Get<NbtByte>("SlimeSize").Value;
		}

		public override void WriteEntity(NbtCompound nbtCompound) {
			base.WriteEntity(nbtCompound);
			// Saved as a byte to match the NbtByte read in LoadEntity.
			nbtCompound.Tags.Add(new NbtByte("SlimeSize", (byte)SlimeSize));
		}

		protected override void InitCreativeAI() {
			Tasks.AddTask(2, _mobAiTaskFactory.CreateEntityAIRandomFace().Initialize(this));
			Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAIHop().Initialize(this));
		}

		/// <summary>
		/// The player and iron golem targeting tasks both get the same 16, 0, true arguments but
		/// are registered under 1 and 3.
		/// </summary>
		protected override void InitSurvivalAI() {
			Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
			Tasks.AddTask(2, _mobAiTaskFactory.CreateSlimeAIAttack().Initialize(this));
			Tasks.AddTask(3, _mobAiTaskFactory.CreateEntityAIRandomFace().Initialize(this));
			Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIHop().Initialize(this));
			TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, false));
			TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISingleplayerPlayer), 16, 0, true));
			TargetTasks.AddTask(3, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(IIronGolem), 16, 0, true));
		}

		/// <summary>
		/// Static and read-only, so every slime returns this same list instance from Drops.
		/// Changing its contents would change drops for all slimes.
		/// </summary>
		private static readonly List<Drop> DropCache = new List<Drop>() {
			new Drop(new ItemKey(341), 100, 0, 2),
			new Drop(new ItemKey(348), 5, 3),
			new Drop(new ItemKey(369), 5, 1),
			new Drop(new ItemKey(372), 5, 1),
		};

		/// <summary>
		/// Shared by every slime through RareDrops, in the same way as DropCache.
		/// </summary>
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
