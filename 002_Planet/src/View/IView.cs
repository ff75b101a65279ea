/*
 * Base view contract: Show, with or without a z index, Close, the IsShown flag, and StateChanged
 * and Destroyed events.
 */
using System;
using Zenjector.Interface;

namespace Planet.View
{
    public interface IView : ITestableComponent, IReleasable
    {
        event Action Destroyed;

        event Action<bool> StateChanged;

        bool IsShown { get; }

        void Close();

        void Show();

        void Show(int zIndex);
    }
}
