/*
 * Pooled entry in a daily bonus list that is created at runtime. Initialize places it under a
 * parent with a quantity and a day, SetCurrent, SetLastBonus and Shade change how it is marked,
 * and Clicked passes an int.
 */
using System;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.Windows.DailyBonus
{
    public interface IDailyBonusItem : IPoolable, IRuntimeInstantiatedItem
    {
        event Action<int> Clicked;
        UIWidget Widget { get; }

        void Initialize(ITransform parent, int quantity, int day);
        void SetCurrent();
        void SetLastBonus();
        void Shade(bool enable);
    }
}
