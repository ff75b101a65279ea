/*
 * Defines the ostrich chick as a Chick subclass whose size and entity type switch on IsChild.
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

    public class OstrichBaby : Chick, IOstrichBaby
    {
        public OstrichBaby(IMap map, IToolsService toolsService, 
            IMobAITaskFactory mobAiTaskFactory, 
            ISingleplayerEntityFactory singleplayerEntityFactory, 
            IEntityPhysicsService entityPhysicsService, IItemStackFactory itemStackFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, entityPhysicsService, itemStackFactory, compositor)
        {
        }

        public override float Height
        {
            // The adult values are written out here instead of being taken from the base, and they
            // match Ostrich's 1.7 height and 0.9 width.
            get { return this.IsChild ? 1f : 1.7f; }
        }

        public override float Width
        {
            get { return this.IsChild ? 0.45f : 0.9f; }
        }

        public override EntityType EntityType
        {
            // Once grown it reports Ostrich, not the Chick base type.
            get { return this.IsChild ? EntityType.OstrichBaby : EntityType.Ostrich; }
        }
    }
}
