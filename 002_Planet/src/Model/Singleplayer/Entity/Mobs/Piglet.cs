/*
 * Models the young pig. While IsChild holds, it measures 0.45 by 0.45 and reports the Piglet
 * entity type; otherwise every size and type value falls back to Pig. Its own InitializeAI builds
 * a child task list of swimming, panic, tempt, following a parent, wandering, watching players and
 * idle looking. GrowingUp throws that list away and installs Pig's adult tasks in its place.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Piglet : Pig, IPiglet
    {
        public Piglet(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, compositor)
        {
        }

        public override float Height => IsChild ? 0.45f : base.Height;

        public override float Width => IsChild ? 0.45f : base.Width;

        public override EntityType EntityType => IsChild ? EntityType.Piglet : base.EntityType;

        public override void GrowingUp()
        {
            // Tasks must be replaced before base.InitializeAI runs, or the adult tasks would be
            // added on top of the child tasks that are still registered.
            Tasks = new EntityAITasks();
            base.InitializeAI();
        }

        protected override void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            // Slot 2 is left empty because this child list has no mating task.
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(4, MobAiTaskFactory.CreateEntityAIFollowParent().Initialize(this));
            Tasks.AddTask(5, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 6f));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }
    }
}
