/*
 * Models the sheep, a breedable animal whose skin is rolled at construction and whose wool state
 * is tracked in IsSheared. The skin keys the wool drop and is passed on to lambs, and eating grass
 * clears IsSheared so the wool drop returns. IsSheared is saved to and read from the entity's NBT
 * compound under the Sheared tag, alongside the base entity data.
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

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Sheep : AgeableEntity, ISheep
    {
        protected readonly IMobAITaskFactory MobAiTaskFactory;
        protected readonly ISingleplayerEntityFactory SingleplayerEntityFactory;

        public Sheep(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            MobAiTaskFactory = mobAiTaskFactory;
            SingleplayerEntityFactory = singleplayerEntityFactory;
            // The sheep starts at full health, which is 7.
            Health = MaxHealth;
            // The thresholds are cumulative: a roll of up to 80 gives skin 0, 83 gives 7, 88 gives
            // 8, 93 gives 15 and 97 gives 12. Any higher roll gives skin 6 only when
            // Random.Next(500) returns 0, and skin 0 otherwise.
            var random = Random.Next(0, 100);
            if (random <= 80)
                SkinId = 0;
            else if (random <= 85)
                SkinId = 7;
            else if (random <= 90)
                SkinId = 8;
            else if (random <= 95)
                SkinId = 15;
            else if (random <= 98)
                SkinId = 12;
            else
                SkinId = (byte)(Random.Next(500) == 0 ? 6 : 0);
        }

        protected override List<Drop> Drops
        {
            get
            {
                // IsBurning picks the first drop. The item 35 drop uses SkinId as its second key
                // part, so it follows the sheep's skin, and it is added only while the sheep is
                // unsheared.
                var drops = new List<Drop> { IsBurning ? new Drop(new ItemKey(424), dropChance: 100) : new Drop(new ItemKey(423), dropChance: 100) };
                if (!IsSheared)
                    drops.Add(new Drop(new ItemKey(35, SkinId), dropChance: 100));
                return drops;
            }
        }

        public override HashSet<short> LuringItems
        {
            get
            {
                var hash = new HashSet<short>();
                hash.Add(296);
                return hash;
            }
        }

        public override float ExpandWidthBoundingBox => 0.5F;
        public override float Height => 1.3f;
        public override float Width => 0.9f;
        public override float MaxHealth => 7;
        public override bool IsAiEnabled => true;
        public override byte SkinCount => 16;
        public bool IsSheared { get; set; }
        public override EntityType EntityType => EntityType.Sheep;

        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            var child = (IAgeableEntity)SingleplayerEntityFactory.CreateEntity(EntityType.Lamb);
            ((IMob)child).SkinId = Random.Next(0, 2) == 0 ? SkinId : ((IMob)ageableEntity).SkinId;
            return child;
        }

        public override void EatGrassBonus()
        {
            // Restores the wool: a sheared sheep becomes unsheared, and an unsheared one is left
            // as it is.
            if (IsSheared)
            {
                IsSheared = false;
            }
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            MoveSpeed = 0.29f;
            InitializeAI();
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            // Only a stored value of exactly 1 reads as sheared; WriteEntity always writes 1 or 0.
            IsSheared = entityTag.Get<NbtByte>("Sheared").Value == 1;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            nbtCompound.Tags.Add(new NbtByte("Sheared", (byte)(IsSheared ? 1 : 0)));
        }

        /// <summary>
        /// This method is virtual so that a subclass can register a different task list when
        /// Initialize calls it.
        /// </summary>
        protected virtual void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(2, MobAiTaskFactory.CreateEntityAIMate().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(5, MobAiTaskFactory.CreateEntityAIEatGrass().Initialize(this));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 6f));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }
    }
}
