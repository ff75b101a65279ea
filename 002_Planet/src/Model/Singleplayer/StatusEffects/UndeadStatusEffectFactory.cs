/*
 * A status effect factory that mostly refuses poison and instant damage, returning no processor
 * for them unless a random roll passes. Every other type goes to the base factory.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class UndeadStatusEffectFactory : StatusEffectFactory
    {
        private static readonly HashSet<string> ImmunityCache = new HashSet<string>
        {
            pStatusEffectType.POISON.ToString(),
            pStatusEffectType.INSTANT_DAMAGE.ToString()
        };

        public virtual HashSet<string> Immunity => ImmunityCache;
        
        public UndeadStatusEffectFactory(DiContainer diContainer) 
            : base(diContainer)
        {
        }

        public override IStatusEffect GetProcessor(string actionType)
        {
            // Random.Range with ints excludes 100, so the roll is 0 to 99 and only 85 to 99 pass.
            // An immune type therefore gets a processor 15 times in 100 and null otherwise.
            if (!Immunity.Contains(actionType) || Random.Range(0, 100) >= 85)
            {
                return base.GetProcessor(actionType);
            }

            return null;
        }

        /// <summary>
        /// This overload makes its own roll, independent of the other one, and a refusal returns
        /// default(K).
        /// </summary>
        public override K GetProcessor<K>(string actionType)
        {
            if (!Immunity.Contains(actionType) || Random.Range(0, 100) >= 85)
            {
                return base.GetProcessor<K>(actionType);
            }

            return default(K);
        }
    }
}
