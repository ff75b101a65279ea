/*
 * Defines the horse mob: its bounding box, health and entity type, and breeding that creates a
 * foal through the entity factory. It overrides no initialization or AI setup of its own.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using Enums;
    using Model.Map;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Tools;

    public class Horse : AgeableEntity, IHorse
    {
        protected readonly ISingleplayerEntityFactory SingleplayerEntityFactory;

        public Horse(IMap map, IToolsService toolsService, 
            IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            SingleplayerEntityFactory = singleplayerEntityFactory;
        }

        public override float ExpandWidthBoundingBox
        {
            get { return 0.5f; }
        }

        public override float Height
        {
            get { return 1.75f; }
        }

        public override float Width
        {
            get { return 0.9f; }
        }

        public override float MaxHealth => 10;

        public override EntityType EntityType => EntityType.Horse;

        /// <summary>
        /// The cast throws if the factory returns an object that is not an IAgeableEntity, unlike
        /// the `as` used by the goat and pig.
        /// </summary>
        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            // Always a foal, independent of the partner.
            return (IAgeableEntity)SingleplayerEntityFactory.CreateEntity(EntityType.Foal);
        }
    }
}
