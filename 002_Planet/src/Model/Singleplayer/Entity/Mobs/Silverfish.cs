/*
 * Defines the silverfish, a small aggressive mob that keeps one summon-silverfish task in a field
 * so that damage can reach it. Initialize creates that task, then registers either the survival or
 * the creative task list depending on isSurvival. DamageEntity calls SetSummonDelay on that same
 * instance before applying damage. Only the survival list adds target tasks: a hurt-by-target task
 * and a nearest-player task with a range of 16.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Silverfish : AggresiveMob, ISilverfish
    {
        private readonly IMobAITaskFactory _mobAiTaskFactory;
        /// <summary>
        /// This must be the same instance that is registered in Tasks, since DamageEntity signals
        /// it directly.
        /// </summary>
        private IEntityAISummonSilverfish _entityAiTaskSummonSilverfish;

        public Silverfish(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            _mobAiTaskFactory = mobAiTaskFactory;
            Health = MaxHealth;
            _entityAiTaskSummonSilverfish = _mobAiTaskFactory.CreateEntityAISummonSilverfish();
        }

        public override float Height => 0.3f;
        public override float Width => 0.4f;
        protected override int BaseAttackDamage => 1;
        public override float MaxHealth => 8;
        public override bool IsAiEnabled => true;
        public override byte SkinCount => 6;

        public override EntityType EntityType => EntityType.Silverfish;

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            MoveSpeed = 0.5f;
            PathNavigate.AvoidsWater = true;
            // The task is recreated before the AI lists are built, so the instance they register
            // is the one this field holds.
            _entityAiTaskSummonSilverfish = _mobAiTaskFactory.CreateEntityAISummonSilverfish();

            if (isSurvival)
                InitSurvivalAI();
            else
                InitCreativeAI();
        }

        public override void UpdateStatusEffects()
        {
            // Collects the current effect from each enabled processor, skips null results and
            // passes the gathered set to OnStatusEffectsUpdated.
            var statuses = new pStatusEffects();
            foreach (var effectProcessor in StatusEffectsFactory.GetAllProcessors())
            {
                if (!effectProcessor.Enable) continue;
                var effect = effectProcessor.GetStatusEffect();
                if (effect != null) statuses.status_effects.Add(effect);
            }
            OnStatusEffectsUpdated(statuses);
        }

        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            // Every hit, whatever its type or source, sets the summon delay on the registered
            // task.
            _entityAiTaskSummonSilverfish.SetSummonDelay();
            base.DamageEntity(damage, type, source);
        }

        protected override void InitCreativeAI()
        {
            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            // Creative passes false here while survival passes true; the remaining tasks are the
            // same in both lists.
            Tasks.AddTask(3, _entityAiTaskSummonSilverfish.Initialize(this, false));
            Tasks.AddTask(4, _mobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this, true));
            Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIHideInStone().Initialize(this, 10));
        }

        protected override void InitSurvivalAI()
        {
            Tasks.AddTask(1, _mobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(3, _entityAiTaskSummonSilverfish.Initialize(this, true));
            Tasks.AddTask(4, _mobAiTaskFactory.CreateEntityAIAttackOnCollide().Initialize(this, true));
            Tasks.AddTask(5, _mobAiTaskFactory.CreateEntityAIHideInStone().Initialize(this, 10));
            // Only the survival list registers these target tasks.
            TargetTasks.AddTask(1, _mobAiTaskFactory.CreateEntityAIHurtByTarget().Initialize(this, true));
            TargetTasks.AddTask(2, _mobAiTaskFactory.CreateEntityAINearestAttackableTarget().Initialize(this, typeof(ISingleplayerPlayer), 16f, 0, true));
        }
    }
}
