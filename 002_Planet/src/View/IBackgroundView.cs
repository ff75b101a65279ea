/*
 * A view that sets a background color and a fade sprite, whose alpha defaults to 0.6. Show takes a
 * fade state.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View
{
    public interface IBackgroundView : IView, ITestableComponent, IReleasable
    {
        void SetBackgroundColor(Color color);

        void SetFadeSpriteState(bool state, float alpha = 0.6f);

        void Show(bool fadeState);
    }
}
