/*
 * A status effect processor factory that adds a name and a reversal flag to ProcessFactory. Name
 * is the runtime type name, so each subclass reports its own, and nothing here clears IsReverse
 * once SetReversal sets it.
 */
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.Components;
using UnityEngine;
using Zenject;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class StatusEffectFactory : ProcessFactory<IStatusEffect>, IStatusEffectFactory
    {
        public string Name { get; private set; }
        public bool IsReverse { get; private set; }

        public StatusEffectFactory(DiContainer diContainer)
            : base(diContainer)
        {
            Name = GetType().Name;
        }

        public void SetReversal()
        {
            IsReverse = true;
        }
    }
}
