/*
 * Slider view that adds a progress value, a back-button toggle, a game mode label and a cancel
 * event.
 */
using System;

namespace Planet.View.ProgressBar
{
    public interface IProgressBarView : ISliderView
    {
        event Action CancelButtonClicked;

        UILabel GameModeLabel { get; }

        void EnableBackButton(bool value);

        void SetProgress(int value);
    }
}
