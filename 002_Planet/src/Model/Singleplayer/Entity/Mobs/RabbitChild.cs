/*
 * Young rabbit that counts as a child when Age is null or reports a child; while a child it
 * shrinks to 0.35 and reports the RabbitChild type. Because Rabbit.Initialize calls the virtual
 * InitializeAI, this class's reduced task list is what gets registered. GrowingUp later rebuilds
 * Tasks from Rabbit's full list.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class RabbitChild : Rabbit, IRabbitChild
    {
        public RabbitChild(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, compositor)
        {

        }

        public override float Height => IsChild ? 0.35f : base.Height;
        public override float Width => IsChild ? 0.35f : base.Width;
        /// <summary>
        /// A null Age counts as a child, so the child size and type apply before any age is
        /// assigned.
        /// </summary>
        public override bool IsChild => Age == null || Age.IsChild;
        public override int Maturity => Age.IsChild ? 1 : 0;
        public override EntityType EntityType => IsChild ? EntityType.RabbitChild : base.EntityType;

        public override void GrowingUp()
        {
            // Replacing Tasks first keeps the child tasks from staying alongside the adult ones
            // that Rabbit.InitializeAI adds.
            Tasks = new EntityAITasks();
            base.InitializeAI();
        }

        /// <summary>
        /// This is Rabbit's list without mating (slot 2) and farm raiding (slot 5).
        /// </summary>
        protected override void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(4, MobAiTaskFactory.CreateEntityAIAvoidEntity().Initialize(this, typeof(IWolf), 6F));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 6f));
        }
    }
}
