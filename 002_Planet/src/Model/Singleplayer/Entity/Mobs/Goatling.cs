/*
 * Defines the young goat as a Goat subclass whose size and entity type depend on IsChild, with a
 * child task list and a switch to the adult list on growing up. Goat.Initialize calls the virtual
 * InitializeAI, so a new goatling starts with the list defined here: no mating task, plus
 * FollowParent in slot 4.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using Enums;
    using Model.Map;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Tools;

    public class Goatling : Goat, IGoatling
    {
        public Goatling(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, 
            ILivingEntityCompositor compositor, 
            ISingleplayerEntityFactory singleplayerEntityFactory) : base(map, toolsService, mobAiTaskFactory, compositor, singleplayerEntityFactory)
        {
        }


        public override float Height
        {
            // While a child it is 0.7 by 0.7; once grown it reports the goat's 1.3 height and 0.9
            // width.
            get { return this.IsChild ? 0.7f : base.Height; }
        }

        public override float Width
        {
            get { return this.IsChild ? 0.7f : base.Width; }
        }

        public override EntityType EntityType
        {
            get { return this.IsChild ? EntityType.Goatling : base.EntityType; }
        }

        public override void GrowingUp()
        {
            // The old set is discarded first so Goat's InitializeAI fills an empty set instead of
            // adding to the child's. The goat then loses FollowParent and gains Mate.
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
