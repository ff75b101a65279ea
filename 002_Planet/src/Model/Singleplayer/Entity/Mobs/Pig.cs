/*
 * Defines the pig mob: size, health, skin count, luring items, drops that depend on whether it is
 * burning, breeding into a piglet, and its AI task list. The constructor fills health to the
 * maximum. Initialize runs the base setup before setting speed and calling the virtual
 * InitializeAI, so a subclass can swap the task list without changing start-up.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using System.Collections.Generic;
    using Enums;
    using Model.Map;
    using protocol;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Tools;
    using UnityEngine;

    public class Pig : AgeableEntity, IPig
    {
        protected readonly IMobAITaskFactory MobAiTaskFactory;
        protected readonly ISingleplayerEntityFactory SingleplayerEntityFactory;

        public Pig(IMap map, IToolsService toolsService, 
        IMobAITaskFactory mobAiTaskFactory, 
        ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            MobAiTaskFactory = mobAiTaskFactory;
            this.SingleplayerEntityFactory = singleplayerEntityFactory;

            // MaxHealth is virtual; for a Pig it resolves to 7.
            Health = MaxHealth;
        }

        public override HashSet<short> LuringItems
        {
            get
            {
                // Built anew on every read, holding three item ids.
                HashSet<short> a = new HashSet<short>();
                a.Add(392);
                a.Add(391);
                a.Add(434);
                return a;
            }
        }

        public override float Height
        {
            get { return 0.56f; }
        }

        public override float Width
        {
            get { return 0.6f; }
        }

        public override float MaxHealth => 7f;

        public override bool IsAiEnabled => true;

        public override byte SkinCount
        {
            get { return 3; }
        }

        public override EntityType EntityType => EntityType.Pig;

        protected override List<Drop> Drops
        {
            get
            {
                // Builds a new one-item list on every read, and the item key depends on IsBurning
                // at that moment: 320 when burning and 319 otherwise.
                return new List<Drop>
                {
                    this.IsBurning ? new Drop(new ItemKey(320, 0), 100f, 1) : new Drop(new ItemKey(319, 0), 100f, 1)
                };
            }
        }

        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            // The partner is ignored, and a non-ageable result from the factory becomes null.
            return this.SingleplayerEntityFactory.CreateEntity(EntityType.Piglet) as IAgeableEntity;
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType,
            bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);

            // Set after base.Initialize, so this is the speed in effect.
            MoveSpeed = 0.25f;
            InitializeAI();
        }

        /// <summary>
        /// Unlike the goat, the pig has no EatGrass task, and slots 4 and 5 stay empty.
        /// </summary>
        protected virtual void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(2, MobAiTaskFactory.CreateEntityAIMate().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this,
                typeof(Player.ISingleplayerPlayer), 6.0f));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }
    }
}
