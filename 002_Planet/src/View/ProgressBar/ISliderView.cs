/*
 * Offsettable view that steps through tips by id and game type, shows its background and reports
 * button and sprite clicks.
 */
using System;
using Planet.Enums;

namespace Planet.View.ProgressBar
{
    public interface ISliderView : IOffsettableView
    {
        event Action<bool> ButtonClicked;
        event Action SpriteClicked;

        void SetNextTip(int tipId, GlobalGameType gameType);
        void ShowBackground();
    }
}
