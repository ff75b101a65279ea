/*
 * Defines the ocelot kitten, which reports a smaller box and its own entity type while IsChild
 * holds and reverts to Ocelot values afterwards.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using Enums;
    using Model.Map;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Tools;

    public class OcelotKitten : Ocelot, IOcelotKitten
    {
        public OcelotKitten(IMap map, IToolsService toolsService, 
            IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor,
            ISingleplayerEntityFactory singleplayerEntityFactory) : base(map, toolsService, mobAiTaskFactory, compositor, singleplayerEntityFactory)
        {
        }

        public override float Height
        {
            get { return this.IsChild ? 0.36f : base.Height; }
        }

        public override float Width
        {
            get { return this.IsChild ? 0.5f : base.Width; }
        }

        public override EntityType EntityType
        {
            get { return this.IsChild ? EntityType.OcelotKitten : base.EntityType; }
        }

        public override void GrowingUp()
        {
            // Clears the list and rebuilds the AI for the mode recorded in IsSurvival, dropping
            // every task added since, such as the avoid task.
            Tasks = new EntityAITasks();
            InitializeAI(this.IsSurvival);
        }
    }
}
