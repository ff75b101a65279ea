/*
 * A status effect factory that always refuses regeneration and poison, returning null or default,
 * and leaves every other type to the base factory.
 */
using System.Collections.Generic;
using Zenject;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class WitchStatusEffectFactory : StatusEffectFactory
    {
        /// <summary>
        /// Entries are enum names from ToString and are matched exactly against actionType. Unlike
        /// the undead factory, this one has no random pass and its set cannot be overridden.
        /// </summary>
        private static readonly HashSet<string> Immunity = new HashSet<string>
        {
            pStatusEffectType.REGENERATION.ToString(),
            pStatusEffectType.POISON.ToString()
        };

        public WitchStatusEffectFactory(DiContainer diContainer) 
            : base(diContainer)
        {
        }

        public override IStatusEffect GetProcessor(string actionType)
        {
            return Immunity.Contains(actionType) 
                ? null 
                : base.GetProcessor(actionType);
        }

        public override K GetProcessor<K>(string actionType)
        {
            return Immunity.Contains(actionType) 
                ? default(K) 
                : base.GetProcessor<K>(actionType);
        }
    }
}
