/*
 * Defines the rabbit, a breedable animal with 3 health, a 0.7 by 0.7 size and three skins.
 * Initialize runs the base setup, sets the move speed and then calls the virtual InitializeAI, so
 * a subclass override decides which task list is registered. Hopping runs through OnDoJump, which
 * asks JumpHelper to jump only while the rabbit is grounded with a path and spaces hops using
 * _jumpDelay. Jump supplies the vertical speed of each hop.
 */
using System.Collections.Generic;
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
    public class Rabbit : AgeableEntity, IRabbit
    {
        protected readonly IMobAITaskFactory MobAiTaskFactory;
        protected readonly ISingleplayerEntityFactory SingleplayerEntityFactory;
        /// <summary>
        /// Counts the grounded calls to skip before the next hop; see OnDoJump.
        /// </summary>
        private int _jumpDelay;

        public Rabbit(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            MobAiTaskFactory = mobAiTaskFactory;
            SingleplayerEntityFactory = singleplayerEntityFactory;
        }

        /// <summary>
        /// A new list is built on each read, so the IsBurning check picks between item 412 and item
        /// 411 at the moment of the drop; item 415 has a chance of 50.
        /// </summary>
        protected override List<Drop> Drops => new List<Drop> { new Drop(new ItemKey(415), dropChance: 50), IsBurning ? new Drop(new ItemKey(412), dropChance: 100) : new Drop(new ItemKey(411), dropChance: 100) };

        protected override List<Drop> RareDrops
        {
            get
            {
                var rareDropsCache = base.RareDrops;
                rareDropsCache.Add(new Drop(new ItemKey(414)));
                return rareDropsCache;
            }
        }

        protected override float SafeHeightToFall => 4;

        public override HashSet<short> LuringItems
        {
            get
            {
                // A new set is built on every read, so a caller can change it without affecting
                // any other rabbit.
                var hash = new HashSet<short>();
                hash.Add(391);
                hash.Add(37);
                hash.Add(396);
                return hash;
            }
        }

        public override float Height => 0.7f;
        public override float Width => 0.7f;
        public override float MaxHealth => 3;
        public override bool IsAiEnabled => true;
        public override byte SkinCount => 3;
        public override EntityType EntityType => EntityType.Rabbit;

        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            // Offspring are always created as a RabbitChild through the entity factory, which is
            // why Rabbit keeps that factory.
            return (IAgeableEntity)SingleplayerEntityFactory.CreateEntity(EntityType.RabbitChild);
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            MoveSpeed = 0.25f;
            InitializeAI();
        }

        public override void Jump()
        {
            // Only the vertical component is set; horizontal motion is kept, so a hop carries the
            // rabbit forward.
            Motion = new Vector3(Motion.x, 0.22f, Motion.z);
        }

        protected virtual void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(2, MobAiTaskFactory.CreateEntityAIMate().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(4, MobAiTaskFactory.CreateEntityAIAvoidEntity().Initialize(this, typeof(IWolf), 6F));
            Tasks.AddTask(5, MobAiTaskFactory.CreateEntityAIRaidFarm().Initialize(this, 6));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 6f));
        }

        protected override void OnDoJump()
        {
            if (IsGrounded && !PathNavigate.NoPath())
            {
                // This uses post-decrement. Starting at 0, the first grounded call hops and sets
                // the counter to 1. The next grounded call only drops it to 0, and the one after
                // hops again, so at least one grounded call separates two hops.
                if (_jumpDelay-- <= 0)
                {
                    _jumpDelay = 1;
                    JumpHelper.SetJumping();
                }
            }
        }
    }
}
