/*
 * A cow variant that reports the Camel entity type and produces CamelBaby offspring instead of the
 * Cow's child type.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Camel : Cow, ICamel
    {
        public Camel(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor)
            : base(map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, compositor)
        {
        }

        public override EntityType EntityType => EntityType.Camel;

        public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity)
        {
            // The factory result is cast to IAgeableEntity, so a non-ageable result throws
            // InvalidCastException. The partner argument plays no part in what is created.
            return (IAgeableEntity) SingleplayerEntityFactory.CreateEntity(EntityType.CamelBaby);
        }
    }
}
