/*
 * Defines an aggressive mob that reports 20 maximum health and its own entity type. It overrides
 * the ranged-attack hook and the creative and survival AI setup hooks it inherits through
 * AggresiveMob.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class PumpkinHead : AggresiveMob, IPumpkinHead
    {
        public PumpkinHead(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
        }

        /// <summary>
        /// This is a whole-number cap; Silverfish uses 8 and Sheep uses 7.
        /// </summary>
        public override float MaxHealth => 20;

        public override EntityType EntityType => EntityType.PumpkinHead;

        public void AttackEntityWithRangedAttack(ISingleplayerEntity livingEntity)
        {
        }

        protected override void InitCreativeAI()
        {
        }

        protected override void InitSurvivalAI()
        {
        }
    }
}
