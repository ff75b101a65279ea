/*
 * A calf variant that keeps the Calf's child size and AI but reports CamelBaby while young and
 * Camel once grown.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class CamelBaby : Calf, ICamelBaby
    {
        public CamelBaby(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor) : base(
            map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, compositor)
        {
        }

        /// <summary>
        /// The override replaces Calf's, so the grown type is Camel rather than what the Cow base
        /// would report.
        /// </summary>
        public override EntityType EntityType => IsChild ? Enums.EntityType.CamelBaby : Enums.EntityType.Camel;
    }
}
