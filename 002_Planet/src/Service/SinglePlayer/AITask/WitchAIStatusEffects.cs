/*
 * Makes a witch drink a potion on herself. ShouldExecute counts down a cooldown, then fires
 * randomly while she burns, is underwater without water breathing or is hurt, or at once when her
 * target is farther than _dist and she lacks swiftness. StartExecuting re-checks the same
 * conditions in the same order to pick the potion value and starts a 50-tick drinking count;
 * UpdateTask applies the potion when it reaches zero, ContinueExecuting ends at -1, and ResetTask
 * restarts the cooldown.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class WitchAIStatusEffects : EntityAIBase, IWitchAIStatusEffects
    {
        private const int TicksBetweenUsing = 65;
        private const int TicksByUsing = 50;

        private readonly IStatusEffectService _statusEffectService;
        private float _dist;
        private int _ticks;
        private IWitch _witch;

        public WitchAIStatusEffects(IStatusEffectService statusEffectService)
        {
            _statusEffectService = statusEffectService;
            MutexBits = 3;
        }

        public override bool ContinueExecuting()
        {
            // Stays active for one more tick after the potion is drunk at 0, then ends.
            return _ticks >= 0;
        }

        public override IEntityAIBase Initialize(IMob mob)
        {
            var init = base.Initialize(mob);
            _witch = (IWitch) mob;

            return init;
        }

        public override void ResetTask()
        {
            _witch.SetAnimation(pMobAnimation.ATTACK);
            _ticks = TicksBetweenUsing;
            // -1 marks no potion, so UpdateTask applies nothing if StartExecuting finds no
            // matching condition.
            _witch.PotionDrop = -1;
        }

        public override bool ShouldExecute()
        {
            // After ResetTask sets 65, the first 65 calls return false here; the 66th call takes
            // _ticks to -1 and goes on to the checks.
            if (--_ticks >= 0)
                return false;

            // Integer Random.Range(0, 100) gives 0 to 99, so values below 15 make a 15 percent
            // chance per call; the health check below uses 5 percent.
            if (_witch.IsBurning && Random.Range(0, 100) < 15)
                return true;

            if (_witch.Breath.IsUnderwater && !_witch.StatusEffectsFactory.GetProcessor<WaterBreathStatusEffect>(pStatusEffectType.WATER_BREATHING.FastToString()).IsActive && Random.Range(0, 100) < 15)
                return true;

            if (_witch.MaxHealth > _witch.Health && Random.Range(0, 100) < 5)
                return true;

            if (_witch.AttackTarget != null && !_witch.StatusEffectsFactory.GetProcessor<SwiftnessStatusEffect>(pStatusEffectType.MOVEMENT_SPEED.FastToString()).IsActive)
            {
                var dist = (_witch.Position - _witch.AttackTarget.Position).magnitude;
                // _dist stays 0 when only Initialize(IMob) was used, so then any positive distance
                // passes.
                if (dist > _dist)
                    return true;
            }

            return false;
        }

        public override void StartExecuting()
        {
            // The first matching condition wins: burning outranks underwater, which outranks hurt,
            // which outranks chasing.
            if (_witch.IsBurning)
                _witch.PotionDrop = 8195;
            else if (_witch.Breath.IsUnderwater && !_witch.StatusEffectsFactory.GetProcessor<WaterBreathStatusEffect>(pStatusEffectType.WATER_BREATHING.FastToString()).IsActive)
                _witch.PotionDrop = 8205;
            else if (_witch.MaxHealth > _witch.Health)
                _witch.PotionDrop = 8197;
            else if (_witch.AttackTarget != null && !_witch.StatusEffectsFactory.GetProcessor<SwiftnessStatusEffect>(pStatusEffectType.MOVEMENT_SPEED.FastToString()).IsActive)
                _witch.PotionDrop = 8194;

            _ticks = TicksByUsing;
            _witch.SetAnimation(pMobAnimation.EATING);
        }

        public override void UpdateTask()
        {
            // Decrements from TicksByUsing, so the potion is applied once, on the 50th update.
            if (--_ticks == 0 && _witch.PotionDrop != -1)
            {
                // The item id 373 and PotionDrop select both the effect processor and the value
                // passed to Eat.
                var type = _statusEffectService.GetEffectType(373, _witch.PotionDrop);
                var statusEffect = _witch.StatusEffectsFactory.GetProcessor<IEatStatusEffect>(type.FastToString());
                // The processor is initialized against the witch only on first use.
                if (!statusEffect.IsInit)
                    statusEffect.Initialize(_witch);
                statusEffect.Eat(373, _witch.PotionDrop);
            }
        }

        /// <summary>
        /// Sets the chase distance that the Initialize(IMob) overload leaves unset; it defaults to
        /// 10.
        /// </summary>
        public IEntityAIBase Initialize(IWitch mob, float dist = 10)
        {
            _witch = mob;
            _dist = dist;

            return base.Initialize(mob);
        }
    }
}
