/*
 * Defines the young sheep as a Sheep subclass whose size and entity type follow IsChild. It has
 * its own child task list and switches to Sheep's list once it grows up. The child list follows
 * the parent in slot 4 and has no mating task.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using Enums;
    using Model.Map;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Tools;

    public class Lamb : Sheep, ILamb
    {
        public Lamb(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, 
		ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, compositor)
        {
        }

        public override float Height
        {
            // A child is 0.7 by 0.7; after growing up it reports the Sheep dimensions.
            get { return this.IsChild ? 0.7f : base.Height; }
        }

        public override float Width
        {
            get { return this.IsChild ? 0.7f : base.Width; }
        }

        public override EntityType EntityType
        {
            get { return this.IsChild ? EntityType.Lamb : base.EntityType; }
        }

        public override void GrowingUp()
        {
            // Replacing the task set before calling Sheep's InitializeAI keeps the child tasks
            // from staying alongside the adult ones.
            Tasks = new EntityAITasks();
            base.InitializeAI();
        }

        protected override void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(4, MobAiTaskFactory.CreateEntityAIFollowParent().Initialize(this));
            Tasks.AddTask(5, MobAiTaskFactory.CreateEntityAIEatGrass().Initialize(this));
            Tasks.AddTask(6, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(Player.ISingleplayerPlayer), 6.0f));
            Tasks.AddTask(8, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }
    }
}
