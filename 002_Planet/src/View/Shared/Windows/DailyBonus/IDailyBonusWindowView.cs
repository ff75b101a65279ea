/*
 * Modal daily bonus window with an items transform and a spinner. Update takes item views that are
 * already built, while UpdateData takes raw shop items. Both also take the account bonus time and
 * the regular bonus progress.
 */
using System;
using Planet.View.Shared.SpinnerView;
using protocol;
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.View.Shared.Windows.DailyBonus
{
    public interface IDailyBonusWindowView : IModalView
    {
        ITransform ItemsTransform { get; }
        ISpinner Spinner { get; }

        void Update(List<IDailyBonusItem> list, DateTime accountBonusTime, int accountRegularBonusProgress);
        void UpdateData(List<pShopItem> bonusItems, DateTime accountBonusTime, int accountRegularBonusProgress);
    }
}
