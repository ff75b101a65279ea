/*
 * Defines the ostrich as a Chicken subclass that changes only its size and entity type and whose
 * breeding creates an OstrichBaby.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using Enums;
    using Model.Map;
    using Model.Map.Item;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Singleplayer.Physics;
    using Service.Tools;

    public class Ostrich : Chicken, IOstrich
    {
        public Ostrich(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, 
            ISingleplayerEntityFactory singleplayerEntityFactory, 
            IEntityPhysicsService entityPhysicsService, IItemStackFactory itemStackFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, entityPhysicsService, itemStackFactory, compositor)
        {
        }

        public override float Height
        {
            get { return 1.7f; }
        }

        public override float Width
        {
            get { return 0.9f; }
        }

        public override EntityType EntityType => EntityType.Ostrich;

        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            // Uses the factory field inherited from Chicken; the partner is ignored, and `as`
            // gives null instead of throwing on a non-ageable result.
            return this.SingleplayerEntityFactory.CreateEntity(EntityType.OstrichBaby) as IAgeableEntity;
        }
    }
}
