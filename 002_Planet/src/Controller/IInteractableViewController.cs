/*
 * Extends the view controller contract with a Closed event, hiding, modal-window notifications and
 * a ShowView overload that takes nonStackable.
 */
using System;
using Zenjector.Interface;

namespace Planet.Controller
{
    public interface IInteractableViewController : IViewController, IReleasable
    {
        event Action Closed;

        void Hide();

        void OnModalWindowClosed();

        void OnModalWindowShown();

        void ShowView(bool nonStackable);
    }
}
