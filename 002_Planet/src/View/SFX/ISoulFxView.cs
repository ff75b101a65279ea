/*
 * Pooled soul effect shown for an enemy view, with a tween kill call and a SoulDestroy event that
 * passes a long and the concrete SoulFxView.
 */
using System;
using Planet.Tools.Pool;
using Planet.View.Entity;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.SFX
{
    // Эффект убийства
    public interface ISoulFxView : IPoolable, IRuntimeInstantiatedItem
    {
        event Action<long, SoulFxView> SoulDestroy;
        void KillTween();
        void ShowEnemySoul(IEnemyView enemyView, bool isShowSoul = true);
    }
}
