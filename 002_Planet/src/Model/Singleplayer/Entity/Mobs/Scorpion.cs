/*
 * A Spider variant that keeps all of Spider's construction, stats and behaviour and changes only
 * the reported entity type, so any code keyed on EntityType treats it as a Scorpion.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Scorpion : Spider, IScorpion
    {
        public Scorpion(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, IProcessFactory<InfinityStatusEffect> infinityEffectsFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, infinityEffectsFactory, compositor)
        {
        }

        public override EntityType EntityType => EntityType.Scorpion;
    }
}
