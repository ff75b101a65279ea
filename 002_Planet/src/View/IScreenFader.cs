/*
 * Fades the screen in or out over a duration, with an optional callback that defaults to null.
 */
using System;

namespace Planet.View
{
    public interface IScreenFader
    {
        void Show(bool fadeIn, float duration, Action callback = null);
    }
}
