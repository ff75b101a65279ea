/*
 * Models the young chicken: a Chicken that starts with a GrowingAge of 24000, reports a smaller
 * body and the Chick entity type while IsChild holds, and runs a reduced AI task list.
 * Chicken.Initialize calls the virtual InitializeAI, so a chick gets this class's tasks. GrowingUp
 * later swaps them for the adult list.
 */
using Planet.Enums;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Model.Singleplayer.Entity.Player;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Chick : Chicken, IChick
    {
        #region Constructors

        public Chick(
            Model.Map.IMap map,
            IToolsService toolsService,
            IMobAITaskFactory mobAiTaskFactory,
            ISingleplayerEntityFactory singleplayerEntityFactory,
            IEntityPhysicsService entityPhysicsService,
            Model.Map.Item.IItemStackFactory itemStackFactory,
            ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, entityPhysicsService, itemStackFactory, compositor)
        {
            // This is the same starting age that a parent chicken assigns to the chicks it
            // hatches.
            Age.GrowingAge = 24000;
        }

        #endregion

        #region Properties

        public override float Height => IsChild ? 0.35f : base.Height;
        public override float Width => IsChild ? 0.45f : base.Width;
        public override EntityType EntityType => IsChild ? EntityType.Chick : base.EntityType;

        #endregion

        #region Methods

        /// <summary>
        /// Runs when the chick becomes an adult. It arms the egg timer and replaces Tasks with an
        /// empty EntityAITasks. It then calls Chicken's InitializeAI directly, skipping this
        /// class's override, so the chick tasks are not left mixed in with the adult ones.
        /// </summary>
        public override void GrowingUp()
        {
            TicksToSpawnEgg = 6000 + Random.Next(0, 6000);

            Tasks = new EntityAITasks();
            base.InitializeAI();
        }

        /// <summary>
        /// Compared with the adult list, there is no Mate task at priority 2, a FollowParent task
        /// sits at 4, and Wander is initialized with 10 instead of 120.
        /// </summary>
        protected override void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(4, MobAiTaskFactory.CreateEntityAIFollowParent().Initialize(this));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 10));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 6F));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }

        #endregion
    }
}
