/*
 * Strength as a lasting effect that adds attack points while active and takes them back when it
 * ends.
 */
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class StrengthStatusEffect : EatLastingEffect
    {
        /// <summary>
        /// The bonus is 3 × (level + 1), so level 0 adds 3 and level 1 adds 6; with no data it is
        /// 0.
        /// </summary>
        public int Coefficient => 3 * (Data.HasValue ? Data.Value.Level + 1 : 0);

        public int PreviousCoefficient => 3 * (Data.HasValue ? PreviousLevel + 1 : 0);

        protected override pStatusEffectType EffectType => pStatusEffectType.STRENGTH;
        
        public StrengthStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }

        /// <summary>
        /// On first application (PreviousLevel -1) the amount is added. A change from level 0 to 1
        /// subtracts 3 and adds 6, leaving 6 in total. The same level adds nothing.
        /// </summary>
        protected override void ApplyEffect()
        {
            if (PreviousLevel != -1 && PreviousLevel != Data.Value.Level)
            {
                LivingEntity.AttackPoints.Minus(PreviousCoefficient);
                LivingEntity.AttackPoints.Plus(Coefficient);
            }
            else if (PreviousLevel == -1)
            {
                LivingEntity.AttackPoints.Plus(Coefficient);
            }
            
            PreviousLevel = Data.Value.Level;
        }

        protected override void FinishEffect()
        {
            LivingEntity.AttackPoints.Minus(Coefficient);

            base.FinishEffect();
        }
    }
}
