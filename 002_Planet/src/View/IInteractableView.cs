/*
 * A view that adds an EscapePressed event.
 */
using System;
using Zenjector.Interface;

namespace Planet.View
{
    public interface IInteractableView : IView, ITestableComponent, IReleasable
    {
        event Action EscapePressed;
    }
}
