/*
 * Defines the adult goat mob: fixed size, health and skin count, a single luring item, breeding
 * that spawns a goatling, and the AI task list it runs. Initialize runs the base setup first, then
 * sets the walking speed and calls the virtual InitializeAI. A subclass that overrides
 * InitializeAI therefore gets its own task list from the same start-up path. The constructor keeps
 * the task factory and the entity factory in protected fields so subclasses can build tasks and
 * offspring with them.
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
    using Zenjector;

    public class Goat : AgeableEntity, IGoat
    {
        protected readonly IMobAITaskFactory MobAiTaskFactory;
        protected readonly ISingleplayerEntityFactory SingleplayerEntityFactory;

        public Goat(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor, 
            ISingleplayerEntityFactory singleplayerEntityFactory) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            this.SingleplayerEntityFactory = singleplayerEntityFactory;
            MobAiTaskFactory = mobAiTaskFactory;
        }

        public override HashSet<short> LuringItems
        {
            get
            {
                // Builds a fresh set on every read, so a caller can change the returned set
                // without affecting later reads.
                HashSet<short> a = new HashSet<short>();
                a.Add(296);
                return a;
            }
        }

        public override float ExpandWidthBoundingBox => 0.5f;

        public override float Height
        {
            get { return 1.3f; }
        }

        public override float Width
        {
            get { return 0.9f; }
        }

        public override float MaxHealth => 7f;

        public override bool IsAiEnabled => true;

        public override byte SkinCount
        {
            get { return 3; }
        }

        public override EntityType EntityType => EntityType.Goat;

        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            // The partner is ignored, and `as` yields null instead of throwing if the factory
            // returns something that is not ageable.
            return this.SingleplayerEntityFactory.CreateEntity(EntityType.Goatling) as IAgeableEntity;
        }

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType,
            bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);

            // Assigned after base.Initialize, so this is the speed in effect whatever the base
            // setup assigned.
            MoveSpeed = 0.29f;
            InitializeAI();
        }

        protected virtual void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(2, MobAiTaskFactory.CreateEntityAIMate().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(5, MobAiTaskFactory.CreateEntityAIEatGrass().Initialize(this));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this,
                typeof(Player.ISingleplayerPlayer), 6.0f));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }
    }
}
